using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using S = Zenletia.PHPCA.Maps.RequestEnvironment.SymbolAtoms;
using R = Zenletia.PHPCA.Maps.RequestEnvironment.RequestAtoms;

namespace Zenletia.PHPCA.Maps
{
  /// <summary>
  /// The halves of dummypackage_dummyclass__SERVER and dummypackage_dummyclass_HTTP_SERVER_VARS
  /// that no file held: the (b p1) matcher, the let binding of the request target, the ifmethod
  /// branches that pick Request or HttpContext.Current.Request, the continuation 31 and the result
  /// Request.ServerVariables[p1]. Written on the model of dummypackage_dummyclass__FILES.
  /// </summary>
  public partial class dummypackage_dummyclass__SERVER
  {
    public Flowable z123(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      return ServerVarsHalf.MatchIndexForm(exp, cframe);
    }
    public Flowable z125(Sexp exp, Environment env, Globals globals)
    {
      return ServerVarsHalf.BindTarget(exp);
    }
    public Flowable m38(Environment env, Globals globals)
    {
      return ServerVarsHalf.ServerVariable(env, globals);
    }
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      if (label != 31) return null;
      return EvaluateSingle(((Environment)state[0]).adjoin((Frame)z125(arg, (Environment)state[0], (Globals)state[1]).getHead()), (Globals)state[1]);
    }
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      return ServerVarsHalf.SetTarget(label == 2, env, globals);
    }
  }

  public partial class dummypackage_dummyclass_HTTP_SERVER_VARS
  {
    public Flowable z1293(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      return ServerVarsHalf.MatchIndexForm(exp, cframe);
    }
    public Flowable m294(Sexp exp, Environment env, Globals globals)
    {
      return ServerVarsHalf.BindTarget(exp);
    }
    public Flowable z1299(Environment env, Globals globals)
    {
      return ServerVarsHalf.ServerVariable(env, globals);
    }
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      if (label != 31) return null;
      return EvaluateSingleSolution(((Environment)state[0]).adjoin((Frame)m294(arg, (Environment)state[0], (Globals)state[1]).getHead()), (Globals)state[1]);
    }
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      return ServerVarsHalf.SetTarget(label == 4, env, globals);
    }
  }

  /// <summary>
  /// The steps both server-variable maps share.
  /// </summary>
  internal static class ServerVarsHalf
  {
    // ($array-access b p1): binds b and p1, or the empty stream.
    internal static Flowable MatchIndexForm(Sexp exp, Frame cframe)
    {
      Sexp wfp = WfeHelper.wfeFunctorCheckExpression(exp, S.m24);
      if (wfp == null) return KStream.theEmptyStream;
      Compound args = ((Compound)(object)wfp).cdr;
      if (args.Length() != 2) return KStream.theEmptyStream;
      cframe = cframe.addBinding(new Binding(S.m20, args.car));
      return cframe.addBinding(new Binding(S.z121, args.cdr.car));
    }
    // The let form binds the target m28 to the single value given.
    internal static Flowable BindTarget(Sexp exp)
    {
      Compound c = exp as Compound;
      if (c != null && c != Compound.nil && c.cdr == Compound.nil)
        return PairFrame.nil.addBinding(new Binding(S.m28, c.car));
      return KStream.theEmptyStream;
    }
    // Then branch: HttpContext.Current.Request; else branch: Request.
    internal static Flowable SetTarget(bool qualified, Environment env, Globals globals)
    {
      if (R.CompoundSlotG == null) R.CompoundSlotG = new Compound(R.RequestAtom, Compound.nil);
      if (R.CompoundSlotF == null) R.CompoundSlotF = new Compound(R.HttpContextAtom, Compound.nil);
      Flowable id = env.lookupVariable(S.m12);
      Flowable dot = env.lookupVariable(S.m32);
      if (!qualified)
        return env.setVariable(S.m28, id.apply(R.CompoundSlotG, null, globals));
      return env.setVariable(S.m28, dot.apply((Compound)dot.apply((Compound)id.apply(R.CompoundSlotF, null, globals).crossCons(R.CurrentAtom.crossCons(Compound.nil)), null, globals).crossCons(R.RequestAtom.crossCons(Compound.nil)), null, globals));
    }
    // target.ServerVariables[(p1)]
    internal static Flowable ServerVariable(Environment env, Globals globals)
    {
      return env.lookupVariable(S.z171).apply((Compound)env.lookupVariable(S.m32).apply((Compound)env.lookupVariable(S.m28).crossCons(R.ServerVariablesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(S.z173).apply((Compound)env.lookupVariable(S.z121).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
    }
  }
}
