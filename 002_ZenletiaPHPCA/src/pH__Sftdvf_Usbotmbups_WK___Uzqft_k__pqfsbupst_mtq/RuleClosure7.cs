/*
 * Provides four closures selected by the id given at construction, each matching its argument list
 * into a frame and running its body in the closure's environment extended by that frame. Id 3
 * takes one argument and branches on whether Expression has the string type, either recording a
 * warning or forcing Expression to the integer type before applying PercentBitNot. Id 2 returns
 * the DollarInteger value, and id 1 takes a Scope-typed argument and registers a derived type
 * through UpdateOper. Id 0 takes three arguments and ends in TRUE for a literal Expression or in a
 * Joint call otherwise.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.utils;

  using static Zenletia.Kablok.Runtime.evaluator.Globals;  // booleans
  using static Zenletia.Kablok.Runtime.evaluator.streams.KStream;  // empty-stream
  using static Zenletia.Kablok.Runtime.matcher.AMHelper;
  using static Zenletia.Kablok.Runtime.matcher.WfeHelper;
  using static Zenletia.Kablok.Runtime.matcher.MUtils;

  [System.Serializable]
  public class RuleClosure7: ClosureAtom {

    /// <summary>
    /// Branch bodies are reached through ifinternalfunction labels. 775 forces Expression to the
    /// DollarInteger type and applies PercentBitNot, and 776 delegates to ResolveAndCollect. Labels
    /// 771 to 774 serve ProveBody: 771 and 773 yield TRUE, 772 yields FALSE, and 774 calls the
    /// Joint operation of OpType on AddType.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals) 
        { 
          Flowable result = null;
          switch (label)
          {
            case 775:
            {
              result = env.lookupVariable(KnownSymbols.PercentBitNot).apply(
              env.lookupVariable(KnownSymbols.ForceType).apply(
              env.lookupVariable(KnownSymbols.DollarInteger).apply((Compound) Compound.nil, null, globals).crossCons(
              env.lookupVariable(KnownSymbols.Expression).crossCons((Flowable) Compound.nil)), 
              null, globals).crossCons(
              (Flowable) Compound.nil), 
              null, globals);
              break;
            }
            case 776:
            {
              result = ResolveAndCollect(env, globals);
              break;
            }
            case 773:
            {
              result = Globals.TRUE;
              break;
            }
            case 774:
            {
              result = the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(
              env.lookupVariable(KnownSymbols.AddType).crossCons((Flowable) Compound.nil), 
              null, globals);
              break;
            }
            case 771:
            {
              result = Globals.TRUE;
              break;
            }
            case 772:
            {
              result = Globals.FALSE;
              break;
            }
            default: break;
          }
          return result;
        }

            /// <summary>
            /// Matches only a one-element list, binding Tl to the element; any other shape gives
            /// the empty stream.
            /// </summary>
            public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) { 
        Frame result = PairFrame.nil;
        if (exp!=Compound.nil && exp.cdr == Compound.nil)
        {
          result = result.addBinding(new Binding(KnownSymbols.Tl, exp.car));
          return result;
        }
        else return KStream.theEmptyStream;
        }
/// <summary>
/// Compares the type of Expression with the DollarString type through EqualQuestion and flat-maps
/// the outcome through labels 776 and 775. One comparison result leads to ResolveAndCollect, the
/// other to the integer-forced PercentBitNot.
/// </summary>
public Flowable ExpandSolutions(Environment env, Globals globals) { return (((Flowable) env.lookupVariable(KnownSymbols.EqualQuestion)).apply(((Flowable) env.lookupVariable(KnownSymbols.GetType)).apply(((Flowable) env.lookupVariable(KnownSymbols.Expression)).crossCons((Flowable) Compound.nil), null, globals).crossCons(((Flowable) env.lookupVariable(KnownSymbols.DollarString)).apply((Compound) Compound.nil, null, globals).crossCons((Flowable) Compound.nil)), null, globals)).flatmap(new ifinternalfunction(776, 775, this, env, globals)); }
/// <summary>
/// The warning built from LogmMemberNotSup, BitwiseOnStringMessage and TildeOp is added to the
/// pre-statements of StatementsControl. It is forced with forceAllSolutions before the return value
/// is built, so it is recorded even though its result is discarded. The returned value is
/// PercentBitNot applied to the Arrow form of Expression.
/// </summary>
public Flowable ResolveAndCollect(Environment env, Globals globals) { the_sexecuting(KnownSymbols.AddPreStats, env.lookupVariable(KnownSymbols.StatementsControl)).apply(((Flowable) env.lookupVariable(KnownSymbols.PrintWarning)).apply(((Flowable) env.lookupVariable(KnownSymbols.LogmMemberNotSup)).crossCons(((Sexp) OperatorTokens.BitwiseOnStringMessage).crossCons(((Sexp) OperatorTokens.TildeOp).crossCons((Flowable) Compound.nil))), null, globals).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
 return ((Flowable) env.lookupVariable(KnownSymbols.PercentBitNot)).apply(((Flowable) env.lookupVariable(KnownSymbols.Arrow)).apply(((Flowable) env.lookupVariable(KnownSymbols.Expression)).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals); }
public Flowable EmptyQuery(Environment env, Globals globals) { return ((Flowable) env.lookupVariable(KnownSymbols.DollarInteger)).apply((Compound) Compound.nil, null, globals); }
/// <summary>
/// Succeeds only when the list has exactly one element and isType confirms that element is a Scope;
/// the element is then bound to Sco.
/// </summary>
public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals) { 
            Frame result = PairFrame.nil;
            if ((exp!=Compound.nil && exp.cdr == Compound.nil) && isType(KnownSymbols.Scope, exp.car, env, globals))
            {
              result = result.addBinding(new Binding(KnownSymbols.Sco, exp.car));
              return result;
            }
            else return KStream.theEmptyStream; }
/// <summary>
/// Runs four forced steps in order. First, Op1Type is defined as Expression converted by TotypeStar
/// against Sco. Next, TmpOp1Type comes from ResolveRuleHead, which reads Op1Type and so must
/// follow. Then MyType is set to ColonInteger, and finally UpdateOper records Sco, Op1Type and
/// ColonInteger. MyType is read back as the result.
/// </summary>
public Flowable DefineRule(Environment env, Globals globals) { ((Sexp) env.defineVariable(KnownSymbols.Op1Type, ((Flowable) env.lookupVariable(KnownSymbols.TotypeStar)).apply(((Flowable) env.lookupVariable(KnownSymbols.Expression)).crossCons(((Flowable) env.lookupVariable(KnownSymbols.Sco)).crossCons((Flowable) Compound.nil)), null, globals))).forceAllSolutions();
((Sexp) env.defineVariable(KnownSymbols.TmpOp1Type, ResolveRuleHead(env, globals))).forceAllSolutions();
 env.setVariable(KnownSymbols.MyType, ((Flowable) env.lookupVariable(KnownSymbols.ColonInteger)).apply((Compound) Compound.nil, null, globals)).forceAllSolutions();
((Sexp) Compound.nil).forceAllSolutions();
 ((Flowable) env.lookupVariable(KnownSymbols.UpdateOper)).apply(((Flowable) env.lookupVariable(KnownSymbols.Sco)).crossCons(((Flowable) env.lookupVariable(KnownSymbols.Op1Type)).crossCons(((Flowable) env.lookupVariable(KnownSymbols.ColonInteger)).apply((Compound) Compound.nil, null, globals).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
 return env.lookupVariable(KnownSymbols.MyType); }
/// <summary>
/// Splits the stored Op1Type value. For a ColonArrow form with exactly two operands, XVariable and
/// YVariable are bound and the second operand is returned; a ColonArrow form over a and b yields b.
/// Otherwise BindHeadFrame binds ZVariable to the whole value, which comes back unchanged.
/// </summary>
public Flowable ResolveRuleHead(Environment env, Globals globals) { Sexp exp = env.lookupVariable(KnownSymbols.Op1Type).getHead();
            Flowable result = null;
            Frame cframe = PairFrame.nil;
            if ((result = CheckFunctorExpression(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
              env = env.adjoin((Frame) result.getHead());
              return env.lookupVariable(KnownSymbols.YVariable);
            }
            else if((result = BindHeadFrame(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
              env = env.adjoin((Frame) result.getHead());
              return env.lookupVariable(KnownSymbols.ZVariable);
            }
            else
              return Globals.FALSE; }
public Flowable BindHeadFrame(Sexp expr, Frame cframe, Environment env, Globals globals) { cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable, expr));
return cframe; }
public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) { 
            if ((exp = wfeFunctorCheckExpression(exp, (Sexp) KnownSymbols.ColonArrow)) != null)
              return BindTwoArguments(((Compound)exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream; }
/// <summary>
/// Requires exactly two elements, binding the first to XVariable and the second to YVariable. Any
/// other length returns the empty stream, signalling failure.
/// </summary>
public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals) { if(exp.Length() == 2)
            {
              cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, exp.car));
              exp = exp.cdr;
              
              cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable, exp.car));
              return cframe;
            }
            else return KStream.theEmptyStream; }
/// <summary>
/// Requires exactly three elements, bound in order to Sco, OpType and AddType; other lengths fail
/// with the empty stream.
/// </summary>
public Flowable BindThreeArguments(Compound exp, Environment env, Globals globals) { 
        Frame result = PairFrame.nil;
        if (exp.Length() == 3)
        {
          result = result.addBinding(new Binding(KnownSymbols.Sco, exp.car));
          exp = exp.cdr;
          result = result.addBinding(new Binding(KnownSymbols.OpType, exp.car));
          exp = exp.cdr;
          result = result.addBinding(new Binding(KnownSymbols.AddType, exp.car));
          return result;
        }
      else return KStream.theEmptyStream; }
/// <summary>
/// Chains two conditionals over the literal test: labels 772/771 turn the CheckBodyPresence result
/// into FALSE or TRUE, then labels 774/773 choose between the Joint call and TRUE. Traced both
/// ways, the two inversions cancel: a literal Expression ends in TRUE and a non-literal one ends in
/// the Joint call.
/// </summary>
public Flowable ProveBody(Environment env, Globals globals) { return CheckBodyPresence(env, globals).flatmap(new ifinternalfunction(772, 771, this, env, globals)).flatmap(new ifinternalfunction(774, 773, this, env, globals)); }
/// <summary>
/// Yields TRUE when Expression passes the TLiteral type check and FALSE otherwise; the matched
/// frame is not used.
/// </summary>
public Flowable CheckBodyPresence(Environment env, Globals globals) { Sexp exp = env.lookupVariable(KnownSymbols.Expression).getHead();
            Flowable result = null;
            if ((result = ValidateSymbolType(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
              return Globals.TRUE;
            else
            {
              return Globals.FALSE;
            } }
public Flowable ValidateSymbolType(Sexp expr, Frame cframe, Environment env, Globals globals) { if(!isType(KnownSymbols.TLiteral, expr, env, globals))
              return KStream.theEmptyStream;
            return cframe; }

    private int closureid = 0;

    public RuleClosure7(int cid, Environment env, Globals globals) : base(env)
    {
      closureid = cid;
    }

    /// <summary>
    /// Each id's matcher produces a frame or the empty stream, and a frame is adjoined to env
    /// before the body runs. Only id 2 requires an empty argument list.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null;
      Flowable bound = null;
      switch (closureid)
      {
        case 3:
        {
          bound = BindSingleArgument(args, env, globals);
          if (bound != KStream.theEmptyStream)
            result = ExpandSolutions(env.adjoin((Frame) bound.getHead()), globals);
          break;
        }
        case 2:
        {
          if (args == Compound.nil)
          {
            bound = PairFrame.nil;
            result = EmptyQuery(env.adjoin((Frame) bound.getHead()), globals);
          }
          else bound = KStream.theEmptyStream;
          break;
        }
        case 1:
        {
          bound = MatchTypedArgument(args, env, globals);
          if (bound != KStream.theEmptyStream)
            result = DefineRule(env.adjoin((Frame) bound.getHead()), globals);
          break;
        }
        case 0:
        {
          bound = BindThreeArguments(args, env, globals);
          if (bound != KStream.theEmptyStream)
            result = ProveBody(env.adjoin((Frame) bound.getHead()), globals);
          break;
        }
        default: break;
      }
      // Failure handling gives the empty stream for CallXOperator, the symbol itself for any other
      // symbol, and OutOfTheLanguageException otherwise.
      if (bound == KStream.theEmptyStream)
      {
        if (exp == KnownSymbols.CallXOperator)
          result = KStream.theEmptyStream;
        else if (exp is SymbolAtom)
          result = exp;
        else
          throw new OutOfTheLanguageException(exp);
      }
      return result;
    }
  }
}
