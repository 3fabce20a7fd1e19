/*
 * A closure answering four fixed queries, chosen by the id given to its constructor. Id 3 yields
 * TRUE when its one argument is a z14845 form with no arguments; id 2 yields FALSE for any single
 * argument. Ids 1 and 0 take no arguments: id 1 applies the z14845 function, and id 0 applies
 * m2742 to a one-element list that is cached statically. When matching fails, the fallback at the
 * end of apply decides the result from exp.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6 {
  [Serializable]
  public class ExpressionMatchClosure : ClosureAtom {
    /// <summary>
    /// Closure id 3's matcher: one element, which must be a z14845 form with an empty argument
    /// list, starting from the empty frame.
    /// </summary>
    public Flowable ApplyToSingleArgument(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
        return CheckFunctorThenArguments(exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    public Flowable CheckFunctorThenArguments(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z14845)) != null)
        return RequireEmptyArguments(((Compound)exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Only an empty argument list passes; any argument makes the match fail.
    /// </summary>
    public Flowable RequireEmptyArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      if (exp == Compound.nil)
        return cframe;
      else
        return KStream.theEmptyStream;
    }
    public Flowable ReturnTrue(Environment env, Globals globals) {
      return Globals.TRUE;
    }
    /// <summary>
    /// Accepts any single argument without looking at it: (x) gives the empty frame, while () and
    /// (x y) give the empty stream.
    /// </summary>
    public Flowable ExpectSingleArgument(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
        return cframe;
      else
        return KStream.theEmptyStream;
    }
    public Flowable ReturnFalse(Environment env, Globals globals) {
      return Globals.FALSE;
    }
    /// <summary>
    /// Applies the value bound to z14845 with no arguments and a null expression.
    /// </summary>
    public Flowable ApplyNullaryFunctor(Environment env, Globals globals) {
      return env.lookupVariable(KnownSymbols.z14845).apply(Compound.nil, null, globals);
    }
    /// <summary>
    /// The list (m4848) is built on the first call and stored in the static TypeLabels.z14849;
    /// later calls pass that same Compound instance to the m2742 function.
    /// </summary>
    public Flowable ApplyCachedList(Environment env, Globals globals) {
      Flowable h00 = env.lookupVariable(KnownSymbols.m2742);
      Compound c00;
      if ((TypeLabels.z14849 != null)) {
        c00 = TypeLabels.z14849;
      }
      else {
        c00 = new Compound(TypeLabels.m4848, Compound.nil);
        TypeLabels.z14849 = c00;
      }
      return h00.apply(c00, null, globals);
    }
    /// <summary>
    /// Only label 0, used by closure id 3's flatmap, is handled: it adjoins the frame's head and
    /// yields TRUE. Other labels return null.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg) {
      Flowable res = null;
      switch (label) {
        case 0:
          InternalFunction.addjoinresult = env.adjoin(arg.getHead());
          res = ReturnTrue(InternalFunction.addjoinresult, (Globals) state[0]);
          break;
      }
      return res;
    }
    private int closureid = 0;
    public ExpressionMatchClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      Flowable res = null;
      Flowable closureres = null;
      switch (closureid) {
        case 3: closureres = ApplyToSingleArgument(args, env, globals);
          if (closureres != KStream.theEmptyStream)
            if (exp != KnownSymbols.z12789)
              res = ReturnTrue(env.adjoin(closureres.getHead()), globals);
            else {
              res = closureres.flatmap(new GenericInternalFunction(this, 0, globals));
            }
          break;
        // Unlike id 3, this branch returns FALSE directly even when exp is the z12789 symbol, so
        // no frame stream is mapped.
        case 2: closureres = ExpectSingleArgument(args, env, globals);
          if (closureres != KStream.theEmptyStream)
            res = ReturnFalse(env.adjoin(closureres.getHead()), globals);
          break;
        case 1:   if (args == Compound.nil) {
            closureres = PairFrame.nil;
            res = ApplyNullaryFunctor(env.adjoin(closureres.getHead()), globals);
          }
          else closureres = KStream.theEmptyStream;
          break;
        case 0:   if (args == Compound.nil) {
            closureres = PairFrame.nil;
            res = ApplyCachedList(env.adjoin(closureres.getHead()), globals);
          }
          else closureres = KStream.theEmptyStream;
          break;
      }
      // The fallback after a failed match: the z12789 symbol gives the empty stream, another
      // SymbolAtom is returned unchanged, and anything else raises OutOfTheLanguageException.
      if (closureres == KStream.theEmptyStream)
        if (exp == KnownSymbols.z12789)
          res = KStream.theEmptyStream;
        else if (exp is SymbolAtom)
          res = exp;
        else throw new OutOfTheLanguageException(exp);
      return res;
    }
  }
}
