/*
 * Rewrites a one-argument `$call` expression into an expression tree that calls `RemoveAll` on a
 * session object, as a closure the interpreter applies to an argument list. `apply` matches the
 * incoming arguments under the `expression` symbol. `ExecuteUnset` takes the head of that binding,
 * and `MatchSessionCall` with `BindSingleArgument` checks its shape and binds the lone argument to
 * `b` in a fresh frame. On success, the extended environment's `*inside-class*` value is
 * flat-mapped through an `ifinternalfunction` built with labels 20 and 19 and this closure; those
 * are the two labels `ifmethod` handles. Every other shape yields `Kcompound.nil`.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Kcompound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.exceptions;
using Zenletia.Kablok.Utils;
using Boolean = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BooleanAtom;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_TfttjpoGvodujpot_Sfmfbtf_TfttjpoGvodujpot_nmtq;
namespace Zenletia.PHPCA.Maps
{
/// <summary>
/// Closure whose captured environment, passed to the base class in the constructor, is the one
/// `apply` matches against.
/// </summary>
[Serializable]
public class dummypackage_dummyclass_session_unset: ClosureAtom
{

  public dummypackage_dummyclass_session_unset(Environment env):base(env)
  {}

  public override Flowable apply(Kcompound args, Flowable  exp, Globals globals)
  {
    Environment matched = null;

    // `mmpat` binds the whole argument list to the `expression` symbol, and the resulting
    // environment is what `ExecuteUnset` reads from.
    matched = MUtils.mmpat(SessionSymbolTable.ExpressionSymbol, args, env);

    return ExecuteUnset(matched, globals);

  }

  public Flowable ExecuteUnset (Environment env, Globals globals)
  {
    // Only the head of the bound value is examined, so any elements after the first are ignored
    // here.
    Sexp  expression = env.lookupVariable(SessionSymbolTable.ExpressionSymbol).getHead();
    Flowable cresult = null;
    // Matching starts from the empty frame, so the only binding added is `b`.
    Frame f = PairFrame.nil;

    // `KStream.theEmptyStream` is the failure marker, compared by reference; any other result is
    // the frame holding `b`.
    if ((cresult = MatchSessionCall(expression, f, env, globals)) != KStream.theEmptyStream)
    {

      // The frame is adjoined before `*inside-class*` is looked up, so the label handlers run in
      // an environment that also contains `b`.
      env = env.adjoin((Frame)cresult.getHead());

      return
          env.lookupVariable(SessionSymbolTable.InsideClassSymbol)
          .flatmap(
              new ifinternalfunction( 20,19, this, env, globals));

    }
    // A failed match returns the empty compound, not the empty stream.
    return Kcompound.nil;
  }

  public Flowable MatchSessionCall (Sexp exp, Frame cframe, Environment env, Globals globals)
  { if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,SessionSymbolTable.CallDollarSymbol)) != null)
      return BindSingleArgument (((Kcompound)exp).cdr, cframe, env, globals);
    else return KStream.theEmptyStream;
  }

  public Flowable BindSingleArgument (Kcompound exp, Frame cframe, Environment env, Globals globals)
  {
    // Exactly one argument is accepted: for `(x)` it binds `b` to `x`, while `()` or `(x y)` give
    // the empty stream.
    if (exp != Kcompound.nil && exp.cdr == Kcompound.nil)
    {
      cframe = cframe.addBinding(new Binding( SessionSymbolTable.BoundValueSymbol, exp.car ));
      return cframe;
    }
    return KStream.theEmptyStream;
  }
  
  public override Flowable ifmethod (int label, Environment env, Globals globals)
  {
    Flowable  retval = null;
    switch (label)
    {
      // Builds `%call(%dot(%id(Session), "RemoveAll"), %param())`; the `Session` compound is
      // created on first use, stored in the static field and reused afterwards.
      case 19:
      retval
          = env.lookupVariable(SessionSymbolTable.CallSymbol).apply(
              env.lookupVariable(SessionSymbolTable.DotSymbol).apply(
                  env.lookupVariable(SessionSymbolTable.IdSymbol).apply(
                      SessionConstants.SessionCompound == null
                        ? SessionConstants.SessionCompound = new Kcompound(SessionConstants.SessionString, Kcompound.nil)
                        : SessionConstants.SessionCompound
                      ,null,globals
                  ).crossCons(SessionConstants.RemoveAllString.crossCons(Kcompound.nil))
                  ,null,globals
              ).crossCons(
                  env.lookupVariable(SessionSymbolTable.ParamSymbol).apply(
                      Kcompound.nil
                      ,null, globals
                  ).crossCons(Kcompound.nil)
              )
              ,null,globals
          );
      break;
      // Builds the same call on the longer path `HttpContext` . `Current` . `Session` .
      // `RemoveAll` by nesting three `%dot` applications around `%id(HttpContext)`.
      case 20:
      retval
          = env.lookupVariable(SessionSymbolTable.CallSymbol).apply(
              env.lookupVariable(SessionSymbolTable.DotSymbol).apply(
                  env.lookupVariable(SessionSymbolTable.DotSymbol).apply(
                      env.lookupVariable(SessionSymbolTable.DotSymbol).apply(
                          env.lookupVariable(SessionSymbolTable.IdSymbol).apply(
                              SessionConstants.HttpContextCompound == null
                                ? SessionConstants.HttpContextCompound = new Kcompound(SessionConstants.HttpContextString, Kcompound.nil)
                                : SessionConstants.HttpContextCompound
                              ,null,globals
                          ).crossCons(SessionConstants.CurrentString.crossCons(Kcompound.nil))
                          ,null,globals
                      ).crossCons(SessionConstants.SessionString.crossCons(Kcompound.nil))
                      ,null,globals
                  ).crossCons(SessionConstants.RemoveAllString.crossCons(Kcompound.nil))
                  ,null,globals
              ).crossCons(
                  env.lookupVariable(SessionSymbolTable.ParamSymbol).apply(
                      Kcompound.nil
                      ,null, globals
                  ).crossCons(Kcompound.nil)
              )
              ,null,globals
          );
      break;
      // Any other label leaves `retval` null.
      default:  break;
    }
    return retval;
  }
  }
}
