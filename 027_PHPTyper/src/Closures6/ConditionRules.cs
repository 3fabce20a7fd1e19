/*
 * Implements four rule variants in one closure, chosen by closureid. Id 3 binds a single argument
 * of type m2864 to z12761 and runs the z12713 executor for it on m2644's value. Id 2 accepts a
 * single argument that passes the z16099 functor check with nothing after its head, and yields
 * TRUE. Id 1 accepts any single argument and yields FALSE. Id 0 takes no arguments and applies
 * z16099's value. apply always matches the arguments into a Frame first, adjoins that frame to env
 * and only then runs the body.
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
public class ConditionRules : ClosureAtom
{
  /// <summary>
  /// Succeeds only when exp holds exactly one item for which AMHelper.isType reports type m2864.
  /// For example, a list (x) with x of that type gives a frame binding z12761 to x. An empty list,
  /// two or more items, or a wrong type all give the empty stream.
  /// </summary>
  public Flowable BindConditionArgument(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && System.Object.ReferenceEquals (exp.cdr, Compound.nil)) {
      if (AMHelper.isType (KnownSymbols.m2864, exp.car, env, globals)) {
        frame = frame.addBinding (new Binding (KnownSymbols.z12761, exp.car));
      } else {
        return KStream.theEmptyStream;
      }
      return frame;
    } else {
      return KStream.theEmptyStream;
    }
  }
  /// <summary>
  /// Reads z12761, so env must already include the frame from BindConditionArgument. The executor
  /// for z12713 and that value is applied to the list crossCons builds from m2644's value and nil.
  /// </summary>
  public Flowable ExecuteCondition(Environment env, Globals globals) {
    return MUtils.the_sexecuting (KnownSymbols.z12713, env.lookupVariable (KnownSymbols.z12761)).apply (env.lookupVariable (KnownSymbols.m2644).crossCons (Compound.nil), null, globals);
  }
  public Flowable MatchCondition(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && System.Object.ReferenceEquals (exp.cdr, Compound.nil)) {
      return MatchFunctorExpression(exp.car, frame, env, globals);
    } else {
      return KStream.theEmptyStream;
    }
  }
  /// <summary>
  /// Continues only when the z16099 check returns non-null. The result is then treated as a
  /// Compound whose items after the head must be empty. cframe passes through unchanged on success.
  /// </summary>
  public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, KnownSymbols.z16099)) != null) {
      return MatchEmptyTail (((Compound)exp).cdr, cframe, env, globals);
    } else {
      return KStream.theEmptyStream;
    }
  }
  public Flowable MatchEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals) {
    if (exp == Compound.nil) {
      return cframe;
    } else {
      return KStream.theEmptyStream;
    }
  }
  public Flowable ReturnTrue(Environment env, Globals globals) {
    return Globals.TRUE;
  }
  /// <summary>
  /// Matches exactly one argument of any value and binds nothing, because the body it guards
  /// ignores the argument.
  /// </summary>
  public Flowable MatchUnaryEmpty(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && System.Object.ReferenceEquals (exp.cdr, Compound.nil)) {
      return frame;
    } else {
      return KStream.theEmptyStream;
    }
  }
  public Flowable ReturnFalse(Environment env, Globals globals) {
    return Globals.FALSE;
  }
  /// <summary>
  /// Applies whatever z16099 is bound to at call time, with no arguments and a null fallback.
  /// </summary>
  public Flowable ApplyFunctor(Environment env, Globals globals) {
    return env.lookupVariable (KnownSymbols.z16099).apply (Compound.nil, null, globals);
  }
  /// <summary>
  /// Serves as the callback for the flatmap in apply case 2. Label 0 adjoins each frame from the
  /// match stream to env, keeps that environment in the static InternalFunction.addjoinresult, and
  /// returns TRUE with the Globals held in state[0]. Any other label returns null.
  /// </summary>
  public override Flowable call(int label, object[] state, Sexp arg) {
    Flowable flowable = null;
    switch (label) {
      case 0: {
        InternalFunction.addjoinresult = env.adjoin ((Frame)(object) arg.getHead());
        flowable = ReturnTrue (InternalFunction.addjoinresult, (Globals)state [0]);
        break;
      }
      default: break;
    }
    return flowable;
  }
  private int closureid = 0;
  public ConditionRules(int cid, Environment env, Globals globals) : base (env) {
    this.closureid = cid;
  }
  /// <summary>
  /// exp is the failure mode, and it applies only when the match produced the empty stream. If exp
  /// is z12789, failure yields the empty stream. Any other symbol is returned as it is. Anything
  /// else throws OutOfTheLanguageException.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable flowable = null;
    Flowable flowable2 = null;
    switch (closureid) {
      case 3: {
        flowable2 = BindConditionArgument(args, env, globals);
        if (flowable2 != KStream.theEmptyStream) {
          flowable = ExecuteCondition(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        }
        break;
      }
      case 2: {
        flowable2 = MatchCondition(args, env, globals);
        if (flowable2 != KStream.theEmptyStream) {
          // Without z12789, only the first matching frame is used. With it, every frame in the
          // match stream is mapped through call label 0, with globals passed in the state array.
          if (exp != KnownSymbols.z12789) {
            flowable = ReturnTrue(env.adjoin((Frame)(object) flowable2.getHead()), globals);
          } else {
            Flowable h = flowable2;
            ConditionRules i = this;
            int j = 0;
            object[] g = new object[1];
            g[0] = globals;
            flowable = h.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (i, j, g));
          }
        }
        break;
      }
      case 1: {
        flowable2 = MatchUnaryEmpty(args, env, globals);
        if (flowable2 != KStream.theEmptyStream) {
          flowable = ReturnFalse(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        }
        break;
      }
      case 0: {
        // An empty PairFrame is adjoined here, so the body sees env with no new bindings.
        if (args == Compound.nil) {
          flowable2 = PairFrame.nil;
          flowable = ApplyFunctor(env.adjoin((Frame)(object) flowable2.getHead()), globals);
        } else {
          flowable2 = KStream.theEmptyStream;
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
