/*
 * Computes and stores two scope values through zero-argument rules chosen by closure id. Each pass
 * works in a child environment: it applies the ArrowDoubleStar value to a two-element list of
 * ArrowStar's result and a second value, binds the result to Sco, and calls SetOwner on Sco with
 * one name. It then returns Sco. Id 1 passes TyperLibraryScope as the second value and stores the
 * result in TyperProjectScope. Id 0 passes the result of NullEnv and stores its result in
 * TyperLibraryScope. The project pass therefore uses whatever TyperLibraryScope holds when id 1
 * runs, and id 0 is one of its writers.
 */
namespace PHPTyper.Closures3 {
  using System;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.tables;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.types;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.types.primitives;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.util;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.utils;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.snapshot;

  [System.Serializable]
  public class ExecutionRuleAtom : ClosureAtom {
    public ExecutionRuleAtom(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {closureid = cid;}

    /// <summary>
    /// Set by the constructor and read only by the switch in apply. Ids other than 0 and 1 leave
    /// fValue and res null, so apply returns null.
    /// </summary>
    private int closureid = 0;

    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable fValue = null;
      switch (closureid)
      {
      case 1:
			// Any argument fails the match with theEmptyStream, and the fallback after the switch
			// then picks the result.
			if (args == Compound.nil) {
			 fValue = PairFrame.nil;
			 res = StoreFirstPass(env.adjoin(fValue.getHead()), globals);
			}
			else {
				fValue = KStream.theEmptyStream;
			}
			break;
      case 0:
			if (args == Compound.nil) {
			 fValue = PairFrame.nil;
			 res = StoreSecondPass(env.adjoin(fValue.getHead()), globals);
			}
			else {
				fValue = KStream.theEmptyStream;
			}
			break;
      }

      // On a failed match, a call through CallXOperator yields no solutions, a symbol expression
      // comes back unchanged, and anything else raises OutOfTheLanguageException.
      if (fValue == KStream.theEmptyStream) {
				if (exp == SymbolNames.CallXOperator) {
      res = KStream.theEmptyStream;
      } else if (exp is SymbolAtom) {
      res = exp;
      }  else throw new OutOfTheLanguageException(exp);     
      }
      return res;
    }

    /// <summary>
    /// RunFirstPass is evaluated in full as the argument, and only then is TyperProjectScope
    /// written, so the pass still sees the variable's previous value.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreFirstPass(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.setVariable(SymbolNames.TyperProjectScope, RunFirstPass(env, globals));
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunFirstPass(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // The child environment keeps Sco local to this pass, so defineVariable does not replace a
      // Sco in the closure's env. forceAllSolutions drives the stream so the definition takes
      // effect before Sco is read back.
      env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
      ((Sexp)env.defineVariable(SymbolNames.Sco, env.lookupVariable(SymbolNames.ArrowDoubleStar).apply(env.lookupVariable(SymbolNames.ArrowStar).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolNames.TyperLibraryScope).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      // The SetOwner operation of Sco receives a one-element list holding the TyperProjectName
      // value. The call is forced before Sco is returned.
      MUtils.the_sexecuting(SymbolNames.SetOwner, env.lookupVariable(SymbolNames.Sco)).apply(env.lookupVariable(SymbolNames.TyperProjectName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
      return env.lookupVariable(SymbolNames.Sco);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreSecondPass(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.setVariable(SymbolNames.TyperLibraryScope, RunSecondPass(env, globals));
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunSecondPass(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Same steps as RunFirstPass, except the second list element is NullEnv applied to no
      // arguments instead of TyperLibraryScope.
      env = new Zenletia.Kablok.Runtime.evaluator.environments.Environment(env);
      ((Sexp)env.defineVariable(SymbolNames.Sco, env.lookupVariable(SymbolNames.ArrowDoubleStar).apply(env.lookupVariable(SymbolNames.ArrowStar).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolNames.NullEnv).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      var thisTemp= MUtils.the_sexecuting(SymbolNames.SetOwner, env.lookupVariable(SymbolNames.Sco));
      Compound fTemp;
      // The one-element argument list (LibrariesName) is built on first use and kept in the static
      // LiteralAtoms.CompoundSlotA, so later calls reuse the same Compound instead of allocating a
      // new one.
      if (LiteralAtoms.CompoundSlotA != null) {fTemp = LiteralAtoms.CompoundSlotA;} else {fTemp = new  Compound(LiteralAtoms.LibrariesName, Compound.nil);LiteralAtoms.CompoundSlotA = fTemp;}
      thisTemp.apply(fTemp, null, globals).forceAllSolutions();
      return env.lookupVariable(SymbolNames.Sco);
    }
}
}
