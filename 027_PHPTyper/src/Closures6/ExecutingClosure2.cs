/*
 * Implements one closure (id 0) that accepts exactly one argument of type m2864 and runs the
 * executing form for symbol z12713 on it. BindTypedOperand checks the argument and binds it to
 * z12761. apply adjoins that frame to the captured environment, and ExecuteOperandSolutions then
 * builds the executor from z12761's value and applies it to a list made from m2644's value. Both
 * z12713 and m2644 are bound by PrimitiveInstaller.execbody.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.molecules;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.errors;
using SType = Zenletia.Kablok.Runtime.parser.sexpressions.molecules.Stype;
using Env = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
using Stream = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using F = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using C = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Cons;
using N = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.EmptyList;
using L = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using CK = Zenletia.Kablok.Runtime.parser.sexpressions.molecules.Klass;
using CE = Zenletia.Kablok.Runtime.parser.sexpressions.molecules.Exception;
using Name = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
using Id = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using B = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BooleanAtom;
using AHelper=Zenletia.Kablok.Runtime.matcher.AMHelper;

namespace PHPTyper.Closures6 {

[Serializable()]
public class ExecutingClosure2 : ClosureAtom {

  /// <summary>
  /// Succeeds only for a one-element list whose element AHelper.isType accepts as m2864; a wrong
  /// count or a wrong type gives Stream.theEmptyStream.
  /// </summary>
  public F BindTypedOperand(Compound exp, Env env, Globals globals) {
    Frame matchedEnv = PairFrame.nil;
    if(exp!=Compound.nil && exp.cdr == Compound.nil) {
      if(AHelper.isType(KnownSymbols.m2864,exp.car,env,globals))
        matchedEnv = matchedEnv.addBinding(new Binding(KnownSymbols.z12761,(F) exp.car));
      else return Stream.theEmptyStream;
      return matchedEnv;
    } else  return Stream.theEmptyStream;
  }

  public F ExecuteOperandSolutions(Env env,Globals globals) { 
    // The argument list is m2644's value crossCons'd onto the empty list, and the executor's
    // result is returned without further checking.
    return MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals);
  }

  private int closureid = 0;
  /// <summary>
  /// 0 is the only id with a case; any other cid leaves e and r null, so apply returns null.
  /// </summary>
  public ExecutingClosure2(int cid, Env env,Globals globals) : base (env) { closureid=cid; }
  public override F apply(L args, F exp, Globals globals)
  {
    F r = null;
    F e = null;
    switch(closureid) {
    case 0:
    {e = BindTypedOperand(args,env,globals);
      if(e!=Stream.theEmptyStream)
        r = ExecuteOperandSolutions((Env) env.adjoin(e.getHead()),globals);
    } break;
    } // end of switch
    // A failed count or type check gets the same fallback as the other closures: the empty stream
    // for z12789, exp itself for a symbol, and otherwise OutOfTheLanguageException.
    if(e==Stream.theEmptyStream) {
      if(exp==KnownSymbols.z12789) r = Stream.theEmptyStream; 
      else if(exp is Id) 
         r = exp;
      else throw new OutOfTheLanguageException(exp);
    }
    return r;
  }

} // end of class ExecutingClosure2
} // end of namespace PHPTyper.Closures6
