/*
 * Implements four closures, chosen by the id given at construction, that share the environment
 * they were installed in. Ids 0 and 2 take no arguments and return m2644's current value. Id 3
 * takes one z12689-typed argument and stores it into m2650, and id 1 takes one z12677-typed
 * argument and then calls m2672's value with no arguments. Each apply runs the binder for its id,
 * adjoins the resulting frame to the captured environment and evaluates the body there, falling
 * back on exp when the binder yields Stream.theEmptyStream.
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
public class TypedUnaryClosure : ClosureAtom {

  /// <summary>
  /// Rejects an empty list, a list of two or more elements, or an element that AHelper.isType does
  /// not accept as z12689, each with Stream.theEmptyStream; otherwise it binds the element to
  /// z12685.
  /// </summary>
  public F BindTypedArgument(Compound exp, Env env, Globals globals) {
    Frame matchedEnv = PairFrame.nil;
    if(exp!=Compound.nil && exp.cdr == Compound.nil) {
      if(AHelper.isType(KnownSymbols.z12689,exp.car,env,globals))
        matchedEnv = matchedEnv.addBinding(new Binding(KnownSymbols.z12685,(F) exp.car));
      else return Stream.theEmptyStream;
      return matchedEnv;
    } else  return Stream.theEmptyStream;
  }

  /// <summary>
  /// Reads z12685 from the adjoined frame and assigns it to m2650, which PrimitiveInstaller
  /// defines.
  /// </summary>
  public F StoreTypedArgument(Env env,Globals globals) { 
    return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12685));
  }

  public F ReadEmptyResult(Env env,Globals globals) { return env.lookupVariable(KnownSymbols.m2644); }
  public F BindTypedValue(Compound exp, Env env, Globals globals) {
    Frame matchedEnv = PairFrame.nil;
    if(exp!=Compound.nil && exp.cdr == Compound.nil) {
      if(AHelper.isType(KnownSymbols.z12677,exp.car,env,globals))
        matchedEnv = matchedEnv.addBinding(new Binding(KnownSymbols.z12675,(F) exp.car));
      else return Stream.theEmptyStream;
      return matchedEnv;
    } else  return Stream.theEmptyStream;
  }

  /// <summary>
  /// Runs only after BindTypedValue has accepted one z12677-typed argument; the result of calling
  /// m2672 with an empty list and a null exp is returned as is.
  /// </summary>
  public F ApplyLookedUpProcedure(Env env,Globals globals) { 
    return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil,null,globals);
  }

  public F ReadEmptyValue(Env env,Globals globals) { return env.lookupVariable(KnownSymbols.m2644); }
  private int closureid = 0;
  public TypedUnaryClosure(int cid, Env env,Globals globals) : base (env) { closureid=cid; }
  public override F apply(L args, F exp, Globals globals)
  {
    F r = null;
    F e = null;
    // An id other than 0 to 3 leaves e and r null, so apply returns null.
    switch(closureid) {
    case 3:
    {e = BindTypedArgument(args,env,globals);
      if(e!=Stream.theEmptyStream)
        r = StoreTypedArgument((Env) env.adjoin(e.getHead()),globals);
    } break;
    case 2:
    {if(args==Compound.nil) {
        e = PairFrame.nil;
        r = ReadEmptyResult((Env) env.adjoin(e.getHead()),globals);
      } else e = Stream.theEmptyStream;
    } break;
    case 1:
    {e = BindTypedValue(args,env,globals);
      if(e!=Stream.theEmptyStream)
        r = ApplyLookedUpProcedure((Env) env.adjoin(e.getHead()),globals);
    } break;
    // Example: for id 0, () yields PairFrame.nil and then the value of m2644, while (x) yields the
    // empty stream and falls through to the handling below.
    case 0:
    {if(args==Compound.nil) {
        e = PairFrame.nil;
        r = ReadEmptyValue((Env) env.adjoin(e.getHead()),globals);
      } else e = Stream.theEmptyStream;
    } break;
    } // end of switch
    // When no binder matched, the result is the empty stream for z12789 and exp itself for any
    // other symbol; every other exp raises OutOfTheLanguageException.
    if(e==Stream.theEmptyStream) {
      if(exp==KnownSymbols.z12789) r = Stream.theEmptyStream; 
      else if(exp is Id) 
         r = exp;
      else throw new OutOfTheLanguageException(exp);
    }
    return r;
  }

} // end of class TypedUnaryClosure
} // end of namespace PHPTyper.Closures6
