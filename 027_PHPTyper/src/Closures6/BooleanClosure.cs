/*
 * Implements four small closures over one captured environment, chosen by the id given at
 * construction: id 0 stores its single argument into m2644, id 3 stores its single argument into
 * m2648, id 2 returns m2648's current value, and id 1 returns Globals.FALSE. For each id, apply
 * runs a binder that yields either a Frame or Stream.theEmptyStream, adjoins the frame's head to
 * the environment, and runs the body there. m2648 and m2644 are defined in
 * PrimitiveInstaller.execbody, so these bodies read and write state that the installer sets up.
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
public class BooleanClosure : ClosureAtom {

  /// <summary>
  /// Accepts only a one-element list: for (x) it returns a frame binding m2664 to x; for () or (x
  /// y) it returns Stream.theEmptyStream, which apply treats as a failed match.
  /// </summary>
  public F BindFirstArgument(Compound exp, Env env, Globals globals) {
    Frame matchedEnv = PairFrame.nil;
    if(exp!=Compound.nil && exp.cdr == Compound.nil) {
      matchedEnv = matchedEnv.addBinding(new Binding(KnownSymbols.m2664,(F) exp.car));
      return matchedEnv;
    } else  return Stream.theEmptyStream;
  }

  /// <summary>
  /// Copies the value that BindFirstArgument bound to m2664 into m2648, so it must run in the
  /// adjoined environment apply builds, not in the bare captured one.
  /// </summary>
  public F StoreFirstArgument(Env env,Globals globals) { 
    return env.setVariable(KnownSymbols.m2648,env.lookupVariable(KnownSymbols.m2664));
  }

  public F ReadFirstArgument(Env env,Globals globals) { return env.lookupVariable(KnownSymbols.m2648); }
  public F ReturnFalse(Env env,Globals globals) { return Globals.FALSE; }
  public F BindSingleArgument(Compound exp, Env env, Globals globals) {
    Frame matchedEnv = PairFrame.nil;
    if(exp!=Compound.nil && exp.cdr == Compound.nil) {
      matchedEnv = matchedEnv.addBinding(new Binding(KnownSymbols.z12645,(F) exp.car));
      return matchedEnv;
    } else  return Stream.theEmptyStream;
  }

  /// <summary>
  /// Replaces m2644 with the argument; TypedUnaryClosure and ExecutingClosure2 read m2644
  /// afterwards.
  /// </summary>
  public F StoreSingleArgument(Env env,Globals globals) { 
    return env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645));
  }

  private int closureid = 0;
  public BooleanClosure(int cid, Env env,Globals globals) : base (env) { closureid=cid; }
  public override F apply(L args, F exp, Globals globals)
  {
    F r = null;
    F e = null;
    // An id outside 0 to 3 matches no case and leaves e and r null, so apply returns null without
    // reaching the failure handling below.
    switch(closureid) {
    case 3:
    {e = BindFirstArgument(args,env,globals);
      if(e!=Stream.theEmptyStream)
        r = StoreFirstArgument((Env) env.adjoin(e.getHead()),globals);
    } break;
    case 2:
    {if(args==Compound.nil) {
        e = PairFrame.nil;
        r = ReadFirstArgument((Env) env.adjoin(e.getHead()),globals);
      } else e = Stream.theEmptyStream;
    } break;
    case 1:
    {if(args==Compound.nil) {
        e = PairFrame.nil;
        r = ReturnFalse((Env) env.adjoin(e.getHead()),globals);
      } else e = Stream.theEmptyStream;
    } break;
    case 0:
    {e = BindSingleArgument(args,env,globals);
      if(e!=Stream.theEmptyStream)
        r = StoreSingleArgument((Env) env.adjoin(e.getHead()),globals);
    } break;
    } // end of switch
    // A failed match returns the empty stream when exp is z12789, hands back exp unchanged when it
    // is a symbol, and otherwise throws OutOfTheLanguageException carrying exp.
    if(e==Stream.theEmptyStream) {
      if(exp==KnownSymbols.z12789) r = Stream.theEmptyStream; 
      else if(exp is Id) 
         r = exp;
      else throw new OutOfTheLanguageException(exp);
    }
    return r;
  }

} // end of class BooleanClosure
} // end of namespace PHPTyper.Closures6
