/*
 * A closure whose behaviour is fixed by the id passed to its constructor; apply switches on that
 * id. Ids 3 and 2 accept only an empty argument list and apply a function looked up in the
 * environment. Ids 1 and 0 match a one-element argument list against a functor pattern, producing
 * a frame or the empty stream. When exp is the z12789 symbol, matching frames are mapped lazily
 * through GenericInternalFunction, which calls back into call with a label. Otherwise the first
 * frame is adjoined to the environment and the body runs at once.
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
  public class DefinitionClosure4 : ClosureAtom {
    /// <summary>
    /// Used by closure id 3: applies the value bound to z14845 to an empty argument list, passing
    /// null as the expression.
    /// </summary>
    public Flowable ApplyLookedUpNullaryFunctor(Environment env, Globals globals) {
      return env.lookupVariable(KnownSymbols.z14845).apply(Compound.nil, null, globals);
    }
    /// <summary>
    /// Used by closure id 2: applies the value of m2624 to a one-element argument list made by
    /// crossCons of the m2644 value onto nil.
    /// </summary>
    public Flowable ApplyWithCrossedArguments(Environment env, Globals globals) {
      return env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
    }
    /// <summary>
    /// Only a list of exactly one element passes: (a) continues with a, while () or (a b) gives the
    /// empty stream. Matching starts from the empty frame PairFrame.nil.
    /// </summary>
    public Flowable ExtractSingleExpression(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
        return FlatMapDefinition(exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Each frame produced by the functor check goes through label 1 of call. The state order (exp,
    /// env, globals) must match the casts in that case.
    /// </summary>
    public Flowable FlatMapDefinition(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Flowable cars = CheckFunctorForArguments(exp, cframe, env, globals);
      return cars.flatmap(new GenericInternalFunction(this, 1, exp, env, globals));
    }
    /// <summary>
    /// Binds z12761 to the whole expression that passed the m2624 check, so later lookups of z12761
    /// in the adjoined environment see it.
    /// </summary>
    public Flowable AddBindingFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
      cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
      return cframe;
    }
    /// <summary>
    /// wfeFunctorCheckExpression returns null on a mismatch; otherwise the result is cast to
    /// Compound and its cdr, the argument list, must hold exactly one element.
    /// </summary>
    public Flowable CheckFunctorForArguments(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null)
        return RequireSingleArgument(((Compound)exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// The single argument is only counted, not bound; the frame comes back unchanged.
    /// </summary>
    public Flowable RequireSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
        return cframe;
      else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Order matters: m2772 is defined first and all its solutions are forced, so its value is
    /// complete before the second line looks it up. The second line applies m2760 to that value and
    /// the z12761 value. The m2772 value is returned.
    /// </summary>
    public Flowable DefineAndForceSolutions(Environment env, Globals globals) {
      ((Sexp)env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
      return env.lookupVariable(KnownSymbols.m2772);
    }
    /// <summary>
    /// Same one-element check as ExtractSingleExpression, but the element must be a z12809 form
    /// taking no arguments.
    /// </summary>
    public Flowable ExpectSingleExpression(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
        return CheckFunctorForEmptyArguments(exp.car, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    public Flowable CheckFunctorForEmptyArguments(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null)
        return RequireEmptyList(((Compound)exp).cdr, cframe, env, globals);
      else
        return KStream.theEmptyStream;
    }
    public Flowable RequireEmptyList(Compound exp, Frame cframe, Environment env, Globals globals) {
      if (exp == Compound.nil)
        return cframe;
      else
        return KStream.theEmptyStream;
    }
    public Flowable LookupSecondVariable(Environment env, Globals globals) {
      return env.lookupVariable(KnownSymbols.m2644);
    }
    /// <summary>
    /// Continuation entry for GenericInternalFunction. Labels 0 and 2 get a frame, adjoin its head
    /// through the static InternalFunction.addjoinresult, and expect globals in state[0]. Label 1
    /// expects state (exp, env, globals). Any other label returns null.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg) {
      Flowable res = null;
      switch (label) {
        case 0:
          InternalFunction.addjoinresult = env.adjoin(arg.getHead());
          res = LookupSecondVariable(InternalFunction.addjoinresult, (Globals) state[0]);
          break;
        case 1:
          res = AddBindingFrame((Sexp) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
          break;
        case 2:
          InternalFunction.addjoinresult = env.adjoin(arg.getHead());
          res = DefineAndForceSolutions(InternalFunction.addjoinresult, (Globals) state[0]);
          break;
      }
      return res;
    }
    private int closureid = 0;
    public DefinitionClosure4(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      Flowable res = null;
      Flowable closureres = null;
      switch (closureid) {
        case 3:   if (args == Compound.nil) {
            closureres = PairFrame.nil;
            res = ApplyLookedUpNullaryFunctor(env.adjoin(closureres.getHead()), globals);
          }
          else closureres = KStream.theEmptyStream;
          break;
        case 2:   if (args == Compound.nil) {
            closureres = PairFrame.nil;
            res = ApplyWithCrossedArguments(env.adjoin(closureres.getHead()), globals);
          }
          else closureres = KStream.theEmptyStream;
          break;
        case 1: closureres = ExtractSingleExpression(args, env, globals);
          // With the z12789 symbol, every matching frame runs the definition through call label 2.
          // Otherwise only the first frame's head is adjoined and the definition runs immediately.
          if (closureres != KStream.theEmptyStream)
            if (exp != KnownSymbols.z12789)
              res = DefineAndForceSolutions(env.adjoin(closureres.getHead()), globals);
            else {
              res = closureres.flatmap(new GenericInternalFunction(this, 2, globals));
            }
          break;
        case 0: closureres = ExpectSingleExpression(args, env, globals);
          if (closureres != KStream.theEmptyStream)
            if (exp != KnownSymbols.z12789)
              res = LookupSecondVariable(env.adjoin(closureres.getHead()), globals);
            else {
              res = closureres.flatmap(new GenericInternalFunction(this, 0, globals));
            }
          break;
      }
      // The fallback after a failed match: the z12789 symbol gives the empty stream, another
      // SymbolAtom is returned as is, and anything else raises OutOfTheLanguageException.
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
