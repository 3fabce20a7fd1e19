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
  /// Closure class that LogicClosures/ProcedureClosure.cs:171, LogicClosures/ProcedureClosure.cs:172, LogicClosures/ProcedureClosure.cs:173 create and no file of the module defines (labels 0, 1, 2, 3).
  /// Written from its callers, which tell only its labels. The type body that defines these
  /// (ModuleTypeConstructor.execbody) is the one of Closures6.ModuleConstructor, whose methods
  /// of the same names are ForEachClosure2/SequenceClosure: label 0 (set-handle) and label 3
  /// (set-context-classification) take one argument and set the slot, as those do, with the
  /// pattern variables MappingSymbols holds for them (NewHandle, Classification). Labels 1 and 2
  /// (append-names, clone) depend on the type and no body survives: they answer with the policy
  /// every generated closure uses when no clause matches.
  /// </summary>
  [Serializable]
  public class SymbolMethodClosure : ClosureAtom {
    private static readonly SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
    private int closureid = 0;
    public SymbolMethodClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      if (args != Compound.nil && args.cdr == Compound.nil) {
        if (closureid == 0) return env.adjoin(PairFrame.nil.addBinding(new Binding(MappingSymbols.NewHandle, args.car))).setVariable(MappingSymbols.Handle, args.car);
        if (closureid == 3) return env.adjoin(PairFrame.nil.addBinding(new Binding(MappingSymbols.Classification, args.car))).setVariable(MappingSymbols.ContextClassification, args.car);
      }
      // No clause matched: the call marker yields no solutions, a symbol stands for itself,
      // anything else is outside the language.
      if (exp == CallXOperator) return KStream.theEmptyStream;
      else if (exp is SymbolAtom) return exp;
      else throw new OutOfTheLanguageException(exp);
    }
  }
}
