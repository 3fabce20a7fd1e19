/*
 * Implements four small rules selected by closureid, each of which first matches the argument list
 * and then runs a body in env extended by the resulting frame. Id 3 returns m2650 and id 1 returns
 * m2644, both only for an empty argument list. Id 2 stores a single argument of type z12689 into
 * m2650. Id 0 checks that a single argument has type z12677 and then applies m2672 to no
 * arguments. When the match fails, the exp parameter decides the outcome: z12789 gives the empty
 * stream, another symbol is returned, and anything else throws.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.illformedness;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.unifier;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
[Serializable]
public class PairRules : ClosureAtom
{
  public Flowable LookupHead(Environment env, Globals globals) {
    return env.lookupVariable (KnownSymbols.m2650);
  }
  /// <summary>
  /// Accepts exactly one item of type z12689 and binds it to z12685 in a fresh frame. Zero items,
  /// more than one item, or a failed type check give the empty stream.
  /// </summary>
  public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && System.Object.ReferenceEquals (exp.cdr, Compound.nil)) {
      if (AMHelper.isType (KnownSymbols.z12689, exp.car, env, globals)) {
        frame = frame.addBinding (new Binding (KnownSymbols.z12685, exp.car));
      } else {
        return KStream.theEmptyStream;
      }
      return frame;
    } else {
      return KStream.theEmptyStream;
    }
  }
  /// <summary>
  /// Must run in an env that includes BindTypedArgument's frame, since it reads z12685. It writes
  /// m2650 with setVariable rather than defining a new binding, and returns what setVariable gives.
  /// </summary>
  public Flowable AssignVariable(Environment env, Globals globals) {
    return env.setVariable (KnownSymbols.m2650, env.lookupVariable (KnownSymbols.z12685));
  }
  public Flowable LookupResult(Environment env, Globals globals) {
    return env.lookupVariable (KnownSymbols.m2644);
  }
  /// <summary>
  /// Performs the same one-item check as BindTypedArgument, but against type z12677, binding the
  /// item to z12675.
  /// </summary>
  public Flowable BindTypedValue(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && System.Object.ReferenceEquals (exp.cdr, Compound.nil)) {
      if (AMHelper.isType (KnownSymbols.z12677, exp.car, env, globals)) {
        frame = frame.addBinding (new Binding (KnownSymbols.z12675, exp.car));
      } else {
        return KStream.theEmptyStream;
      }
      return frame;
    } else {
      return KStream.theEmptyStream;
    }
  }
  /// <summary>
  /// Applies m2672's current value with no arguments and a null fallback.
  /// </summary>
  public Flowable ApplyGoal(Environment env, Globals globals) {
    return env.lookupVariable (KnownSymbols.m2672).apply (Compound.nil, null, globals);
  }
  private int closureid = 0;
  public PairRules(int cid, Environment env, Globals globals) : base (env) {
    this.closureid = cid;
  }
  /// <summary>
  /// Uses the same fallback rule as the other rule closures. If flowable2 ends as the empty stream,
  /// z12789 in exp turns failure into the empty stream, another symbol is returned, and anything
  /// else throws OutOfTheLanguageException.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable flowable = null;
    Flowable flowable2 = null;
    switch (closureid) {
      case 3: {
        // Ids 3 and 1 take no arguments. An empty PairFrame stands in for the match so the adjoin
        // call keeps the same shape as in the other cases.
        if (args == Compound.nil) {
          flowable2 = PairFrame.nil;
          flowable = LookupHead(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        } else {
          flowable2 = KStream.theEmptyStream;
        }
        break;
      }
      case 2: {
        flowable2 = BindTypedArgument(args, env, globals);
        if (flowable2 != KStream.theEmptyStream) {
          flowable = AssignVariable(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        }
        break;
      }
      case 1: {
        if (args == Compound.nil) {
          flowable2 = PairFrame.nil;
          flowable = LookupResult(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        } else {
          flowable2 = KStream.theEmptyStream;
        }
        break;
      }
      case 0: {
        flowable2 = BindTypedValue(args, env, globals);
        if (flowable2 != KStream.theEmptyStream) {
          flowable = ApplyGoal(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        }
        break;
      }
      default: break;
    }
    if (flowable2 == KStream.theEmptyStream) {
      if (exp == KnownSymbols.z12789) {
        flowable = KStream.theEmptyStream;
      } else if (exp is SymbolAtom) {
        flowable = exp;
      } else {
        throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException (exp);
      }
    }
    return flowable;
  }
}
} // of namespace PHPTyper.Closures6
