/*
 * A closure that takes no arguments and whose numeric id, fixed at construction, selects one of
 * four bodies; each body runs in the captured environment extended with the head of PairFrame.nil.
 * When arguments are passed, no body runs and the result depends on exp instead: the empty stream
 * for KnownSymbols.z12789, exp itself for any other symbol, and an OutOfTheLanguageException
 * otherwise.
 */
using System;
using Zenletia.Kablok.Runtime.writer;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.actions;
using Zenletia.Kablok.Runtime.evaluator.envops;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.tracers;
using Zenletia.Kablok.Runtime.typer;
using Zenletia.Kablok.Runtime.typer.environments;
using Zenletia.Kablok.Runtime.typer.adhoc;
using Zenletia.Kablok.Runtime.typer.resolver;
using Zenletia.Kablok.Runtime.typer.resolver.marker;
using Zenletia.Kablok.Runtime.typer.resolver.specialMarkers;
using Zenletia.Kablok.Runtime.typer.types;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.environments.exp;
using Zenletia.Kablok.Runtime.parser.simple;
using Zenletia.Kablok.Runtime.parser.simple.file;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.exceptions.bundle;

namespace PHPTyper.Closures6
{
    [Serializable]
  public class LookupClosure:ClosureAtom
  {
    /// <summary>
    /// Only ids 0 to 3 have a case in apply; any other id leaves both locals null, so apply returns
    /// null.
    /// </summary>
    private int closureid = 0;
      public LookupClosure(int cid, 
                  Environment env,
                  Globals globals):
      base(env)
      {
        this.closureid = cid;
      }
      public override Flowable apply(Compound args, Flowable exp, Globals globals)
      {
        Flowable flrtrv = null;
        // val also acts as a flag: it becomes KStream.theEmptyStream only when args is not
        // Compound.nil, which triggers the fallback below.
        Flowable val = null; ;  switch (this.closureid)
        {
          case 3:
            if ((args == Compound.nil)) {
              val = PairFrame.nil;
              flrtrv = ApplyToCachedArgs(this.env.adjoin(((Frame)(val.getHead()))), globals);
            }else {val = KStream.theEmptyStream;}
            break;
          case 2:
            if ((args == Compound.nil)) {
              val = PairFrame.nil;
              flrtrv = ApplyWithNoArgs(this.env.adjoin(((Frame)(val.getHead()))), globals);
            }else {val = KStream.theEmptyStream;}
            break;
          case 1:
            if ((args == Compound.nil)) {
              val = PairFrame.nil;
              flrtrv = ReturnTrue(this.env.adjoin(((Frame)(val.getHead()))), globals);
            }else {val = KStream.theEmptyStream;}
            break;
          case 0:
            if ((args == Compound.nil)) {
              val = PairFrame.nil;
              flrtrv = ApplyCrossedArgs(this.env.adjoin(((Frame)(val.getHead()))), globals);
            }else {val = KStream.theEmptyStream;}
            break;
        } ;
        // Example: id 1 called with a non-empty args and exp being some other SymbolAtom returns
        // that symbol, not Globals.TRUE.
        if ((val == KStream.theEmptyStream)) {
          if ((exp == KnownSymbols.z12789)) {
            flrtrv = KStream.theEmptyStream;
          }else {
            if (exp is SymbolAtom) {flrtrv = exp;} else
            {
              throw new OutOfTheLanguageException(exp);
            }
          }
        }
        return flrtrv;
      }
      public Flowable ApplyToCachedArgs(Environment env, Globals globals)
      {
        Flowable function; Compound cachedArgs;  function = env.lookupVariable(KnownSymbols.m2742);
        // The one-element argument list is built on first use and kept in the static
        // TypeLabels.z16105, so every instance and later call reuses the same Compound.
        if (TypeLabels.z16105 == null)
        {
          cachedArgs = new Compound(TypeLabels.m6104, Compound.nil);
          TypeLabels.z16105 = cachedArgs;
        }
        else {cachedArgs = TypeLabels.z16105;}
        // null is passed as exp, so the callee's own fallback for non-empty arguments has no
        // symbol to return.
        return function.apply(cachedArgs, null, globals);
      }
      public Flowable ApplyWithNoArgs(Environment env, Globals globals)
      {
        return env.lookupVariable(KnownSymbols.z16099).apply(Compound.nil, null, globals);
      }
      /// <summary>
      /// Ignores both parameters; id 1 needs no lookup.
      /// </summary>
      public Flowable ReturnTrue(Environment env, Globals globals)
      {
        return Globals.TRUE;
      }
      public Flowable ApplyCrossedArgs(Environment env, Globals globals)
      {
        Flowable function; Flowable argument; Flowable crossed;  function = env.lookupVariable(KnownSymbols.m2624);
        argument = env.lookupVariable(KnownSymbols.m2644);
        // The crossCons result, not argument itself, becomes the whole argument list passed to
        // function.
        crossed = argument.crossCons(Compound.nil);
        return function.apply(crossed, null, globals);
      }
  }
}
