/*
 * Implements a closure whose body is chosen by an integer id. Id 1 takes one argument and builds a
 * translated method declaration; id 0 takes three arguments and asks the parent class for the
 * method being overridden. apply binds the arguments into a frame joined to the captured
 * environment, runs the chosen body, and falls back on the call expression when the argument count
 * does not match. ExecuteBody derives the modifiers, variable parameters, result type and override
 * modifier in sequence. It branches through ifinternalfunction objects whose labels ifmethod maps
 * back to code, and its statements share variables through the environment, so their order
 * matters.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.lexical;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.rte;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq
{

[Serializable]
public class RuleClosure: ClosureAtom {

    /// <summary>
    /// Selects the body that apply runs: 1 for ExecuteBody, 0 for QueryBindings; it is fixed by the
    /// constructor.
    /// </summary>
    private int closureid = 0;

    public RuleClosure (int cid, Environment env, Globals globals) : base(env) {
        closureid = cid;
    }

  public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable result = null;
    Flowable bindings = null;
    // Each branch binds arguments first and runs its body only when binding produced a frame
    // rather than the empty stream.
    switch (closureid) {
    case 1:
      bindings = BindSingleArgument(args, env, globals);
      if (bindings != KStream.theEmptyStream) {
        // adjoin puts the new frame in front of the captured environment, so TlSymbol resolves
        // locally while every other name comes from the closure's scope.
        result = ExecuteBody(env.adjoin((Frame)bindings.getHead()), globals);
      }
      break;
    case 0:
      bindings = BindTripleArguments(args, env, globals);
      if (bindings != KStream.theEmptyStream) {
        result = QueryBindings(env.adjoin((Frame)bindings.getHead()), globals);
      }
      break;
    }

    // On an arity mismatch, a CallXOperator expression yields no solutions, any other symbol is
    // returned unchanged, and anything else is rejected with OutOfTheLanguageException.
    if (bindings == KStream.theEmptyStream) {
      if (exp == SymbolRegistry.CallXOperator) {
        result = KStream.theEmptyStream;
      } else if (exp is SymbolAtom) {
        result = exp;
      } else {
        throw new OutOfTheLanguageException(exp);
      }
    }
    return result;
  }

  /// <summary>
  /// Each ifinternalfunction built in this class carries a pair of labels, and a label chosen for
  /// one of them is resolved here to its branch body, using the environment that was captured at
  /// construction.
  /// </summary>
  public override Flowable ifmethod (int label, Environment env, Globals globals) {
    Flowable result = null;
switch (label) {
// Labels 325 and 326 are the two branches of the override test in ExecuteBody, which decide
// OverridedModifier.
case 325:
    result = env.lookupVariable(SymbolRegistry.GetOverridedModifier).apply(Compound.nil, null, globals);
    break;
case 326:
    result = CollectResults(env, globals);
    break;
// Labels 323 and 324 come from the ResultantType test; 323 wraps the type of a call built from
// either the this-qualified name (322) or the bare id (321), chosen by InsideClass.
case 323:
    result = env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Arrow).apply(env.lookupVariable(SymbolRegistry.GetTypeSymbol).apply(env.lookupVariable(SymbolRegistry.DollarCall).apply(env.lookupVariable(SymbolRegistry.InsideClass).flatmap(new ifinternalfunction(322, 321, this, env, globals)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
    break;
case 324:
    result = env.lookupVariable(SymbolRegistry.Segment).apply(Compound.nil, null, globals);
    break;
case 321:
    result = env.lookupVariable(SymbolRegistry.DollarId).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals);
    break;
case 322:
    result = env.lookupVariable(SymbolRegistry.DollarDot).apply(env.lookupVariable(SymbolRegistry.DollarThis).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil)), null, globals);
    break;
case 319:
    result = env.lookupVariable(SymbolRegistry.Segment).apply(Compound.nil, null, globals);
    break;
// The two argument lists are built once and stored in ResourceStrings, so later calls reuse the
// same Compound objects instead of allocating new ones.
case 320:
    Compound varArgs = ResourceStrings.m5508;
    if (varArgs == null) {
      varArgs = new Compound((Sexp)ResourceStrings.z15507, Compound.nil);
      ResourceStrings.m5508 = varArgs;
    }
    Compound idArgs = ResourceStrings.m5510;
    if (idArgs == null) {
      idArgs = new Compound((Sexp)ResourceStrings.z15509, Compound.nil);
      ResourceStrings.m5510 = idArgs;
    }
    result = env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.PercentVariable).apply(env.lookupVariable(SymbolRegistry.PercentVar).apply(varArgs, null, globals).crossCons(env.lookupVariable(SymbolRegistry.PercentId).apply(idArgs, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
    break;
// Labels 317 and 318 come from the constructor test for Modifiers: one gives a segment holding
// DollarVirtual's result, the other an empty segment.
case 317:
    result = env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.DollarVirtual).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
    break;
case 318:
    result = env.lookupVariable(SymbolRegistry.Segment).apply(Compound.nil, null, globals);
    break;
}

return result;
  }

  /// <summary>
  /// Succeeds only for exactly one argument; for example, (x) binds TlSymbol to x, while () or (x
  /// y) gives the empty stream and makes apply fall back.
  /// </summary>
  public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {

    Frame _env = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      _env = _env.addBinding(new Binding(SymbolRegistry.TlSymbol, exp.car));
      return _env;
    } else {
      return KStream.theEmptyStream;
    }
  }

  /// <summary>
  /// Status update first, then Modifiers is extended with DollarPublic and the
  /// constructor-dependent piece, prepended ahead of the existing modifiers.
  /// </summary>
  public Flowable ExecuteBody(Environment env, Globals globals) {
    env.lookupVariable(SymbolRegistry.RsUpdateStatus).apply(env.lookupVariable(SymbolRegistry.IdsUpgradingMsg).crossCons(env.lookupVariable(SymbolRegistry.StringAppend).apply(env.lookupVariable(SymbolRegistry.CurrentClassName).crossCons(((Sexp)ResourceStrings.m5102).crossCons(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil)), null, globals).forceAllSolutions();
    // setVariable changes the existing Modifiers binding in an outer scope, whereas the
    // defineVariable calls below create new names in the frame that apply adjoined.
    env.setVariable(SymbolRegistry.Modifiers, env.lookupVariable(SymbolRegistry.AppendSegment).apply(env.lookupVariable(SymbolRegistry.ConsSegment).apply(env.lookupVariable(SymbolRegistry.DollarPublic).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.IsEqual).apply(env.lookupVariable(SymbolRegistry.ReturnType).crossCons(env.lookupVariable(SymbolRegistry.DollarConstructor).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(318, 317, this, env, globals)).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolRegistry.Modifiers).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolRegistry.VariableParams, env.lookupVariable(SymbolRegistry.SegmentIncludes).apply(env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.VariableArgsFunc).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(320, 319, this, env, globals)))).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolRegistry.ResultantType, env.lookupVariable(SymbolRegistry.IsEqual).apply(env.lookupVariable(SymbolRegistry.ReturnType).crossCons(env.lookupVariable(SymbolRegistry.DollarConstructor).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(324, 323, this, env, globals)))).forceAllSolutions();
    // SetEnvironment here and RestoreEnvironment near the end bracket the FunRef, classification,
    // override and translation steps.
    env.lookupVariable(SymbolRegistry.SetEnvironment).apply(Compound.nil, null, globals).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolRegistry.FunRef, env.lookupVariable(SymbolRegistry.DollarId).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals))).forceAllSolutions();
    // The result of looking up FunRef is passed, with SetContextClassification, to
    // MUtils.the_sexecuting, and the returned closure is applied to MethodName.
    MUtils.the_sexecuting(SymbolRegistry.SetContextClassification, env.lookupVariable(SymbolRegistry.FunRef)).apply(env.lookupVariable(SymbolRegistry.MethodName).crossCons(Compound.nil), null, globals).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolRegistry.OverridedModifier, env.lookupVariable(SymbolRegistry.SegmentIncludes).apply(env.lookupVariable(SymbolRegistry.OverridesDecl).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Modifiers).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(326, 325, this, env, globals)))).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolRegistry.ResultSymbol, env.lookupVariable(SymbolRegistry.StandardMethodTrans).apply(env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.Arrow).apply(env.lookupVariable(SymbolRegistry.Params).crossCons(Compound.nil), null, globals).crossAppend(env.lookupVariable(SymbolRegistry.VariableParams).crossAppend(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolRegistry.TranslatedName).crossCons(env.lookupVariable(SymbolRegistry.SegmentUnique).apply(env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.CutOverride).apply(env.lookupVariable(SymbolRegistry.DoubleGreaterNewMods).apply(env.lookupVariable(SymbolRegistry.SegmentFlatten).apply(env.lookupVariable(SymbolRegistry.Arrow).apply(env.lookupVariable(SymbolRegistry.Modifiers).crossCons(((Sexp)SymbolRegistry.MethodSymbol).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil), null, globals).crossCons(((Sexp)ResourceStrings.z14901).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.ResultantType).crossCons(env.lookupVariable(SymbolRegistry.OverridedModifier).crossCons(Compound.nil))))), null, globals))).forceAllSolutions();
    // Every statement ends with forceAllSolutions, so each stream is run for its effects before
    // the next statement reads the variables it sets.
    env.lookupVariable(SymbolRegistry.RestoreEnvironment).apply(Compound.nil, null, globals).forceAllSolutions();
    return env.lookupVariable(SymbolRegistry.ResultSymbol);
  }

  /// <summary>
  /// Removes the OverridesDecl marker from Modifiers and returns a segment holding
  /// PercentOverride's result in its place.
  /// </summary>
  public Flowable CollectResults(Environment env, Globals globals) {
    env.setVariable(SymbolRegistry.Modifiers, env.lookupVariable(SymbolRegistry.SegmentMinus).apply(env.lookupVariable(SymbolRegistry.Modifiers).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.OverridesDecl).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
    return env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.PercentOverride).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
  }

  /// <summary>
  /// Requires exactly three arguments, bound in order as class handle, method name and parameters;
  /// any other length gives the empty stream.
  /// </summary>
  public Flowable BindTripleArguments(Compound exp, Environment env, Globals globals) {

    Frame _env = PairFrame.nil;
    if (exp.Length() == 3) {
      _env = _env.addBinding(new Binding(SymbolRegistry.OverridingClassHandle, exp.car));
      exp = exp.cdr;
      _env = _env.addBinding(new Binding(SymbolRegistry.MethodName, exp.car));
      exp = exp.cdr;
      _env = _env.addBinding(new Binding(SymbolRegistry.MethodParams, exp.car));
      return _env;
    } else {
      return KStream.theEmptyStream;
    }
  }

  /// <summary>
  /// The lookup starts at the parent of the overriding class, so a method declared only in that
  /// class itself is not searched.
  /// </summary>
  public Flowable QueryBindings(Environment env, Globals globals) {
    return env.lookupVariable(SymbolRegistry.FindOverridenMethodFromParent).apply(env.lookupVariable(SymbolRegistry.GetParent).apply(env.lookupVariable(SymbolRegistry.OverridingClassHandle).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.MethodName).crossCons(env.lookupVariable(SymbolRegistry.MethodParams).crossCons(Compound.nil))), null, globals);
  }
}
}
