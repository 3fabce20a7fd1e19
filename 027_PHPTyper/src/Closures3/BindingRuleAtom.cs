/*
 * Implements three argument-matching rules as one closure, with the id given at construction
 * choosing which rule apply runs. Each rule matches the argument list into a frame of bindings,
 * adjoins that frame's head to the closure's env and evaluates the rule body. When a match fails,
 * apply decides the result from the shape of the call expression instead. Ids 2 and 0 take no
 * arguments and id 1 takes exactly one.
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
  public class BindingRuleAtom : ClosureAtom {
    public BindingRuleAtom(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {closureid = cid;}

    /// <summary>
    /// Set by the constructor and read only by the switch in apply. An id other than 0, 1 or 2
    /// matches no case, so fValue and res stay null and apply returns null.
    /// </summary>
    private int closureid = 0;

    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable fValue = null;
      switch (closureid)
      {
      case 2:
			// Zero-argument rule: an empty Compound gives an empty frame, while any argument fails
			// the match with theEmptyStream.
			if (args == Compound.nil) {
			 fValue = PairFrame.nil;
			 res = ReturnCurrentValue(env.adjoin(fValue.getHead()), globals);
			}
			else {
				fValue = KStream.theEmptyStream;
			}
			break;
      case 1:
			fValue = BindSingleArgument(args, env, globals);
			if (fValue != KStream.theEmptyStream) {
			 res = ReturnGlobalValue(env.adjoin(fValue.getHead()), globals);
			}
			break;
      case 0:
			if (args == Compound.nil) {
			 fValue = PairFrame.nil;
			 res = ReturnGlobalValueDefault(env.adjoin(fValue.getHead()), globals);
			}
			else {
				fValue = KStream.theEmptyStream;
			}
			break;
      }

      // theEmptyStream marks a failed match. A call through CallXOperator then yields the empty
      // stream, a symbol expression is returned unchanged, and any other expression raises
      // OutOfTheLanguageException.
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
    /// The adjoined frame is empty, so Self is found through the closure's own env.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnCurrentValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.lookupVariable(SymbolNames.Self);
    }
    /// <summary>
    /// Matches exactly one argument. For (a) it binds K to a and returns the frame; for () or (a b)
    /// it returns theEmptyStream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame P_Binding = PairFrame.nil;
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        P_Binding = P_Binding.addBinding(new Binding(SymbolNames.SymbolK,(Flowable)exp.car));
        return P_Binding;
      }
      return KStream.theEmptyStream;
    }
    /// <summary>
    /// Returns a fixed literal without reading env, so the K binding does not affect the result.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnGlobalValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return LiteralAtoms.BracesString;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnGlobalValueDefault(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return LiteralAtoms.BracesString;
    }
}
}
