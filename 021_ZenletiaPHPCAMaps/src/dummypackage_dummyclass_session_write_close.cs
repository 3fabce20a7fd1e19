/*
 * Matches a one-argument `$call` expression exactly as the unset closure does, with `mmpat`
 * binding the arguments, a `$call` functor check, and `b` bound to the lone argument. On success,
 * however, it returns the environment's `not-map` value instead of building a replacement
 * expression. Any other shape returns `Kcompound.nil`.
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
[Serializable]
public class dummypackage_dummyclass_session_write_close: ClosureAtom
{

  public dummypackage_dummyclass_session_write_close(Environment env):base(env)
  {}

  public override Flowable apply(Kcompound args, Flowable  exp, Globals globals)
  {
    Environment matched = null;

    // The argument list is bound to the `expression` symbol in the closure's captured environment.
    matched = MUtils.mmpat(SessionSymbolTable.ExpressionSymbol, args, env);

    return ExecuteWriteClose(matched, globals);

  }

  public Flowable ExecuteWriteClose (Environment env, Globals globals)
  {
    Sexp  expression = env.lookupVariable(SessionSymbolTable.ExpressionSymbol).getHead();
    Flowable cresult = null;
    Frame f = PairFrame.nil;

    // The empty stream signals a failed match and is compared by reference.
    if ((cresult = MatchWriteCloseCall(expression, f, env, globals)) != KStream.theEmptyStream)
    {

      // `b` is adjoined, although the only lookup that follows is `not-map`.
      env = env.adjoin((Frame)cresult.getHead());

      // Returns the value bound to `not-map` in the environment as is.
      return env.lookupVariable(SessionSymbolTable.NotMapSymbol );

    }
    return Kcompound.nil;
  }

  public Flowable MatchWriteCloseCall (Sexp exp, Frame cframe, Environment env, Globals globals)
  { if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,SessionSymbolTable.CallDollarSymbol)) != null)
      return BindSingleArgumentWrite (((Kcompound)exp).cdr, cframe, env, globals);
    else return KStream.theEmptyStream;
  }

  public Flowable BindSingleArgumentWrite (Kcompound exp, Frame cframe, Environment env, Globals globals)
  {
    // Accepts only a single-element argument list; an empty list or two or more arguments give the
    // empty stream.
    if (exp != Kcompound.nil && exp.cdr == Kcompound.nil)
    {
      cframe = cframe.addBinding(new Binding( SessionSymbolTable.BoundValueSymbol, exp.car ));
      return cframe;
    }
    return KStream.theEmptyStream;
  }
  }
}
