using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.SpecialForms {
  /// <summary>
  /// Closure class that SpecialForms/LetAndPairingForms.cs:205 creates and no file of the module defines (labels 0).
  /// Written from its callers, which tell only its labels: no clause body survives, so every
  /// label answers with the policy every generated closure uses when no clause matches.
  /// </summary>
  [Serializable]
  public class m1080 : ClosureAtom {
    private static readonly SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
    private int closureid = 0;
    public m1080(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      // No clause matched: the call marker yields no solutions, a symbol stands for itself,
      // anything else is outside the language.
      if (exp == CallXOperator) return KStream.theEmptyStream;
      else if (exp is SymbolAtom) return exp;
      else throw new OutOfTheLanguageException(exp);
    }
  }
}
