/*
 * Rewrites a two-operand $call expression into a call expression built from System, Math and Tanh,
 * whose one parameter is the second operand forced to $double. apply matches its arguments to the
 * pattern variable expression. ApplyTanhCall takes the head of that value and passes it to
 * MatchCallExpression, which checks for the $call functor and lets BindCallArguments bind the
 * operands as b and p in a fresh frame. On a match the frame is adjoined to the environment, and
 * the %id, %dot, %param, force-type, $double and %call operators are looked up there and applied,
 * innermost first. Symbols and atoms come from the static SymbolNames and MathExpressions tables,
 * and one compound is cached on first use.
 */
namespace Zenletia.PHPCA.Maps
{
  using pH__Sftdvf_QIQNBQT_NbuiGvodujpot_Sfmfbtf_NbuiGvodujpot_nmtq;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  /// <summary>
  /// Closure that maps one matched call expression to its Tanh rewrite; it keeps the environment
  /// passed to the base constructor and matches each call's arguments against it.
  /// </summary>
  [System.Serializable]
  public class dummypackage_dummyclass_tanh : ClosureAtom
  {
    /// <summary>
    /// apply matches against this captured environment, and the operator symbols looked up later
    /// are resolved in the environment that matching returns.
    /// </summary>
    public dummypackage_dummyclass_tanh(Environment env) : base(env)
    {
    }

    /// <summary>
    /// The exp argument is not used; only args is matched. The result is whatever ApplyTanhCall
    /// builds, or Compound.nil when the bound expression is not a two-operand $call.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(
      Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, 
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, 
      Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Environment env = null;
      // mmpat matches the argument list against the single pattern variable expression, and
      // ApplyTanhCall reads the matched value back from the returned environment under that same
      // symbol.
      env = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(SymbolNames.ExpressionSymbol, args, this.env);
      return this.ApplyTanhCall(env, globals);
    }

    /// <summary>
    /// Works in two steps: match the bound expression, then build the rewrite in the environment
    /// extended by the match frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyTanhCall(
      Environment env, 
      Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // getHead takes the first element of the bound value; with args (($call x 3)) the head is
      // ($call x 3), which is the expression tested below.
      Zenletia.Kablok.Runtime.parser.sexpressions.Sexp head = env.lookupVariable(SymbolNames.ExpressionSymbol).getHead();
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable flowable = null;
      // Matching starts from the empty frame, so b and p come only from this match and never from
      // an earlier call.
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;
      // The empty stream is the no-match signal; any other result carries the frame that holds b
      // and p.
      if ((flowable = this.MatchCallExpression(head, cframe, env, globals)) != KStream.theEmptyStream)
      {
        // Adjoining the match frame is what makes the p bound by BindCallArguments visible to the
        // ParamKeySymbol lookup in the build step below.
        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) flowable.getHead());
        // The (System) compound is built on the first successful match and reused by later calls
        // through the static field.
        if (MathExpressions.CachedCallCompound == null)
          MathExpressions.CachedCallCompound = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) MathExpressions.SystemName, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
        // Built inside out: %id is applied to (System), %dot to (that Math), and %dot again to
        // (that Tanh); $double is applied to no arguments and its result paired with p for
        // force-type, whose result %param wraps; %call finally receives the two-element list
        // (member, param). Every apply gets null as exp and the same globals. For ($call x 3) this
        // builds the Tanh member of System.Math called with 3 forced to $double.
        return env.lookupVariable(SymbolNames.CallOperatorSymbol).apply(env.lookupVariable(SymbolNames.DotOperatorSymbol).apply(env.lookupVariable(SymbolNames.DotOperatorSymbol).apply(env.lookupVariable(SymbolNames.IdOperatorSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) MathExpressions.CachedCallCompound, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) MathExpressions.MathName.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) MathExpressions.TanhName.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(env.lookupVariable(SymbolNames.ParamOperatorSymbol).apply(env.lookupVariable(SymbolNames.ForceTypeSymbol).apply(env.lookupVariable(SymbolNames.DoubleTypeSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons(env.lookupVariable(SymbolNames.ParamKeySymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
      }
      else
      {
        flowable = PairFrame.nil;
        // A failed match yields Compound.nil rather than the empty stream, so callers of apply see
        // nil for anything that is not a two-operand $call form.
        return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      }
    }

    /// <summary>
    /// Returns the frame from BindCallArguments when exp passes the functor check for $call,
    /// otherwise the empty stream; cframe and env are handed unchanged to the binder.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCallExpression(
      Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, 
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
      Environment env, 
      Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // The check result replaces exp and is cast to Compound, so its cdr is the operand list
      // after the functor; a null result falls through to the empty stream.
      if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.CallTypeSymbol)) != null)
        return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) this.BindCallArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
      return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// Binds exactly two operands, the first as b and the second as p, adding them to cframe in
    /// that order and returning the extended frame.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCallArguments(
      Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, 
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
      Environment env, 
      Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // Any other count fails the match: ($call x) with one operand or ($call x y z) with three
      // both reach the empty-stream return.
      if (exp.Length() == 2)
      {
        // The result of addBinding is reassigned so that the second binding is added to the frame
        // that already holds b.
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_NbuiGvodujpot_Sfmfbtf_NbuiGvodujpot_nmtq.SymbolNames.BindingKeySymbol, (Flowable) exp.car));
        exp = exp.cdr;
        // After the cdr step exp.car is the second operand; for operands (x 3), b is x and p is 3.
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_NbuiGvodujpot_Sfmfbtf_NbuiGvodujpot_nmtq.SymbolNames.ParamKeySymbol, (Flowable) exp.car));
        exp = exp.cdr;
        return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) cframe;
      }
      return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
  }
}

namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_NbuiGvodujpot_Sfmfbtf_NbuiGvodujpot_nmtq
{
  /// <summary>
  /// Holds the symbols the closures compare against and look up; each is fetched by name from
  /// SymbolTable in the static initializer when the class is first used.
  /// </summary>
  [System.Serializable]
  public class SymbolNames
  {
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OrderedMapSupportSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("supp-orderedmap");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MathSupportSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("supp-mathsupport");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetSupportClassNameSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("get-support-classname");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringTypeSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("$string");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IntegerTypeSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("$integer");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotMapSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("not-map");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ErrorOperatorSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("%!");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PnSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("pn");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrowSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("->");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeSupportSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("supp-typesupport");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusOperatorSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("%+");
    /// <summary>
    /// Pattern variable that apply binds the argument list to and ApplyTanhCall reads back; both
    /// sides use this same field.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("expression");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdOperatorSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
    /// <summary>
    /// Functor that MatchCallExpression requires at the head of the bound expression.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallTypeSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("$call");
    /// <summary>
    /// Key for the first $call operand in the match frame; the Tanh build step does not read it.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BindingKeySymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("b");
    /// <summary>
    /// Key for the second $call operand; ApplyTanhCall looks it up after adjoining the match frame
    /// and passes it to force-type as the Tanh argument.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParamKeySymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("p");
    /// <summary>
    /// This symbol and the next four name the operators ApplyTanhCall looks up in the environment
    /// to assemble the call.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallOperatorSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("%call");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotOperatorSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("%dot");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ParamOperatorSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("%param");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForceTypeSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("force-type");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoubleTypeSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("$double");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DivideOperatorSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("%/");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param1Symbol = Kablok.Runtime.parser.SymbolTable.getSymbol("p1");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param2Symbol = Kablok.Runtime.parser.SymbolTable.getSymbol("p2");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPreStatsSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("maps-add-pre-stats");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarningSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DifferentBehaviorSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("logm-different-behavior-1001");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Param3Symbol = Kablok.Runtime.parser.SymbolTable.getSymbol("p3");
    public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddSupportSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("add-support");
  }

  /// <summary>
  /// Static constants for building host calls: the Compound fields start null and are filled on
  /// first use, while the atoms are created once in the static initializer and shared by all
  /// callers.
  /// </summary>
  [System.Serializable]
  public class MathExpressions
  {
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound1 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound2 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound3 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound4 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound5 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound6 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound7 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound8 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound9 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound10 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound11 = null;
    /// <summary>
    /// Holds the one-element (System) compound; ApplyTanhCall fills it on its first successful
    /// match and reuses it afterwards.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCallCompound = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound12 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound13 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound14 = null;
    public static Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompound15 = null;
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom RadiansToDegreesName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("RadiansToDegrees");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom MaxValueName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("MaxValue");
    public static Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom TwoAtom = new Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(2L);
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom Atan2Name = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Atan2");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom SqrtName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Sqrt");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom AbsName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Abs");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom TanName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Tan");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom RoundName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Round");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom MinName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Min");
    public static Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom EightAtom = new Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(8L);
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom DoubleIsInfinityName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Double.IsInfinity");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom BaseConvertName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("BaseConvert");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom MathAtanName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Math.Atan");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom ToInt32Name = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ToInt32");
    public static Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom SixteenAtom = new Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(16L);
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom ToStringName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ToString");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom DummyTargetName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("dummytarget");
    public static Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom OneAtom = new Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(1L);
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom LogName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Log");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom HypotName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Hypot");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom FModName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("FMod");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom ExpName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Exp");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom Log10Name = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Log10");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom AtanName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Atan");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom CosName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Cos");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom DegreesToRadiansName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("DegreesToRadians");
    /// <summary>
    /// Member name attached by the second %dot step in ApplyTanhCall, after System and Math.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom TanhName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Tanh");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom AcosName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Acos");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom SinhName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Sinh");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom FloorName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Floor");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom CoshName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Cosh");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom OneStringName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("1");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom NextName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Next");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom RandName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Rand");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom MathSupportName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("MathSupport");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom CeilingName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Ceiling");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom IsInfinityName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("IsInfinity");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom AsinName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Asin");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom MathAsinName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Math.Asin");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom DoubleName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Double");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom MaxName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Max");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom SinName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Sin");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom SeedRandName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("SeedRand");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom PiName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("PI");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom ConvertName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Convert");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom MathAcosName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Math.Acos");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom Int32Name = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Int32");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom IsNaNName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("IsNaN");
    /// <summary>
    /// Sole element of CachedCallCompound and the first name in the System, Math, Tanh chain.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom SystemName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System");
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom PowName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Pow");
    /// <summary>
    /// Middle name of that chain, attached by the first %dot step.
    /// </summary>
    public static Kablok.Runtime.parser.sexpressions.atoms.StringAtom MathName = new Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Math");
  }
}
