/*
 * Implements a getter and setter pair for two environment variables, selected by closureid. Id 0
 * stores its single argument into m2644 and id 3 returns m2644. Id 2 stores its single argument
 * into m2648 and id 1 returns m2648. apply first matches the arguments into a Frame, adjoins it to
 * env and then runs the body. A failed match falls back according to exp.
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
public class VariableRules : ClosureAtom
{
  public Flowable LookupResult(Environment env, Globals globals) {
    return env.lookupVariable (KnownSymbols.m2644);
  }
  /// <summary>
  /// Accepts exactly one item of any value and binds it to m2664. An empty list, or a list with
  /// more than one item, gives the empty stream.
  /// </summary>
  public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && System.Object.ReferenceEquals (exp.cdr, Compound.nil)) {
      frame = frame.addBinding (new Binding (KnownSymbols.m2664, exp.car));
      return frame;
    } else {
      return KStream.theEmptyStream;
    }
  }
  /// <summary>
  /// Reads m2664 from the frame BindFirstArgument added and writes it into m2648 with setVariable.
  /// For example, applying id 2 to (v) and then id 1 to () returns v.
  /// </summary>
  public Flowable AssignFirstArgument(Environment env, Globals globals) {
    return env.setVariable (KnownSymbols.m2648, env.lookupVariable (KnownSymbols.m2664));
  }
  public Flowable LookupAssigned(Environment env, Globals globals) {
    return env.lookupVariable (KnownSymbols.m2648);
  }
  /// <summary>
  /// Performs the same one-item match as BindFirstArgument, but binds the item to z12645, the name
  /// that AssignSecondArgument reads.
  /// </summary>
  public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && System.Object.ReferenceEquals (exp.cdr, Compound.nil)) {
      frame = frame.addBinding (new Binding (KnownSymbols.z12645, exp.car));
      return frame;
    } else {
      return KStream.theEmptyStream;
    }
  }
  /// <summary>
  /// Overwrites m2644, which starts as the value BuiltinTypeConstructor5 computed, with the
  /// argument bound to z12645.
  /// </summary>
  public Flowable AssignSecondArgument(Environment env, Globals globals) {
    return env.setVariable (KnownSymbols.m2644, env.lookupVariable (KnownSymbols.z12645));
  }
  private int closureid = 0;
  public VariableRules(int cid, Environment env, Globals globals) : base (env) {
    this.closureid = cid;
  }
  /// <summary>
  /// flowable2 ends as the empty stream only when the argument count is wrong for the chosen id. In
  /// that case, z12789 in exp gives the empty stream, another symbol is returned, and anything else
  /// throws OutOfTheLanguageException.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable flowable = null;
    Flowable flowable2 = null;
    switch (closureid) {
      case 3: {
        // Getter ids 3 and 1 require an empty argument list. They adjoin an empty PairFrame before
        // reading.
        if (args == Compound.nil) {
          flowable2 = PairFrame.nil;
          flowable = LookupResult(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        } else {
          flowable2 = KStream.theEmptyStream;
        }
        break;
      }
      case 2: {
        flowable2 = BindFirstArgument(args, env, globals);
        if (flowable2 != KStream.theEmptyStream) {
          flowable = AssignFirstArgument(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        }
        break;
      }
      case 1: {
        if (args == Compound.nil) {
          flowable2 = PairFrame.nil;
          flowable = LookupAssigned(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        } else {
          flowable2 = KStream.theEmptyStream;
        }
        break;
      }
      case 0: {
        flowable2 = BindSecondArgument(args, env, globals);
        if (flowable2 != KStream.theEmptyStream) {
          flowable = AssignSecondArgument(env.adjoin((Frame)(object) flowable2.getHead()), globals);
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
