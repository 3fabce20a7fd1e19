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
namespace Zenletia.PHPCA.LogicClosures {
  /// <summary>
  /// Closure class that LogicClosures/ProcedureClosure.cs:199, LogicClosures/ProcedureClosure.cs:200, LogicClosures/ProcedureClosure.cs:201 create and no file of the module defines (labels 0, 2, 3).
  /// Written from its callers, which tell only its labels. Its definitions in
  /// ModuleTypeConstructor.DefineCoreVariables match those of Closures6.ModuleConstructor's
  /// InitializeLists, made with RecursiveLoopClosure: label 2 (set-context-classification,
  /// replaced by the type body) takes one value and gives nil, label 3 (set-parameters-list)
  /// sets ParametersList from its one argument. Label 0 (is-from-user) has no surviving body:
  /// it answers with the policy every generated closure uses when no clause matches.
  /// </summary>
  [Serializable]
  public class SymbolQueryClosure : ClosureAtom {
    private static readonly SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
    private int closureid = 0;
    public SymbolQueryClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      if (args != Compound.nil && args.cdr == Compound.nil) {
        if (closureid == 2) return Compound.nil;
        if (closureid == 3) return env.adjoin(PairFrame.nil.addBinding(new Binding(MappingSymbols.Params, args.car))).setVariable(MappingSymbols.ParametersList, args.car);
      }
      // No clause matched: the call marker yields no solutions, a symbol stands for itself,
      // anything else is outside the language.
      if (exp == CallXOperator) return KStream.theEmptyStream;
      else if (exp is SymbolAtom) return exp;
      else throw new OutOfTheLanguageException(exp);
    }
  }
}
