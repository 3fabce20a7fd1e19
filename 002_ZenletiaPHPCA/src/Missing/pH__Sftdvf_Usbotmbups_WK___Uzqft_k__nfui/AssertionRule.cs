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
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq {
  /// <summary>
  /// Closure class that pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq/PatternCaseForm.cs:100, pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq/PatternCaseForm.cs:82, pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq/PatternCaseForm.cs:84 create and no file of the module defines (labels 0, 1, 2, 3).
  /// Written from its callers, which tell only its labels: no clause body survives. Label 2 is
  /// myself, written as every other type's myself (e.g. the operators module's RuleClosure6
  /// label 1): one argument me, stored in tself. The other labels answer with the policy every
  /// generated closure uses when no clause matches.
  /// </summary>
  [Serializable]
  public class AssertionRule : ClosureAtom {
    private static readonly SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
    private static readonly SymbolAtom TSelf = SymbolTable.getSymbol("tself");
    private int closureid = 0;
    public AssertionRule(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      if (closureid == 2 && args != Compound.nil && args.cdr == Compound.nil)
        return env.setVariable(TSelf, args.car);
      // No clause matched: the call marker yields no solutions, a symbol stands for itself,
      // anything else is outside the language.
      if (exp == CallXOperator) return KStream.theEmptyStream;
      else if (exp is SymbolAtom) return exp;
      else throw new OutOfTheLanguageException(exp);
    }
  }
}
