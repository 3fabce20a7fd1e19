/*
 * Provides four closures selected by the id given at construction. Each one matches its argument
 * list into a frame and runs its body in the closure's environment extended by that frame. Id 0
 * returns TypeKeyword, either as stored or freshly computed and stored, depending on whether it is
 * null. Id 1 stores its single argument into TSelf, id 2 reads TSelf, and id 3 builds operator
 * text from Expression.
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
  public class AssignmentClosure: ClosureAtom {

    /// <summary>
    /// Label 769 returns the stored TypeKeyword value. Label 770 calls CalcType with no arguments
    /// and writes the result into TypeKeyword, so later reads see it.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals) 
        { 
          Flowable result = null;
          switch (label)
          {
            case 769:
            {
              result = env.lookupVariable(KnownSymbols.TypeKeyword);
              break;
            }
            case 770:
            {
              result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply((Compound) Compound.nil, null, globals));
              break;
            }
            default: break;
          }
          return result;
        }

            /// <summary>
            /// StringAppend receives three parts: the BitwiseNotSpaced token, Expression rendered
            /// by TostringStar, and a space token. The result is operator text, then operand text,
            /// then a trailing space.
            /// </summary>
            public Flowable BuildCallExpression(Environment env, Globals globals) { return ((Flowable) env.lookupVariable(KnownSymbols.StringAppend)).apply(((Sexp) OperatorTokens.BitwiseNotSpaced).crossCons(((Flowable) env.lookupVariable(KnownSymbols.TostringStar)).apply(((Flowable) env.lookupVariable(KnownSymbols.Expression)).crossCons((Flowable) Compound.nil), null, globals).crossCons(((Sexp) OperatorTokens.SpaceText).crossCons((Flowable) Compound.nil))), null, globals); }
public Flowable ReadVariable(Environment env, Globals globals) { return env.lookupVariable(KnownSymbols.TSelf); }
/// <summary>
/// Matches only a one-element list and binds Me to that element. Any other list, the empty one
/// included, returns the empty stream, which apply treats as no match.
/// </summary>
public Flowable BindSingleVariable(Compound exp, Environment env, Globals globals) { 
        Frame result = PairFrame.nil;
        if (exp!=Compound.nil && exp.cdr == Compound.nil)
        {
          result = result.addBinding(new Binding(KnownSymbols.Me, exp.car));
          return result;
        }
        else return KStream.theEmptyStream; }
public Flowable WriteVariable(Environment env, Globals globals) { return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me)); }
/// <summary>
/// Tests TypeKeyword with NullQuestion and routes the outcome through ifmethod labels 770 and 769.
/// </summary>
public Flowable ReadAllValues(Environment env, Globals globals) { return ((Flowable) env.lookupVariable(KnownSymbols.NullQuestion)).apply(((Flowable) env.lookupVariable(KnownSymbols.TypeKeyword)).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(770, 769, this, env, globals)); }

    private int closureid = 0;

    public AssignmentClosure(int cid, Environment env, Globals globals) : base(env)
    {
      closureid = cid;
    }

    /// <summary>
    /// bound is either the matched frame or the empty stream. A frame is adjoined to env so the
    /// body can see its variables. Ids 0, 2 and 3 accept only an empty argument list.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null;
      Flowable bound = null;
      switch (closureid)
      {
        case 3:
        {
          if (args == Compound.nil)
          {
            bound = PairFrame.nil;
            result = BuildCallExpression(env.adjoin((Frame) bound.getHead()), globals);
          }
          else bound = KStream.theEmptyStream;
          break;
        }
        case 2:
        {
          if (args == Compound.nil)
          {
            bound = PairFrame.nil;
            result = ReadVariable(env.adjoin((Frame) bound.getHead()), globals);
          }
          else bound = KStream.theEmptyStream;
          break;
        }
        case 1:
        {
          bound = BindSingleVariable(args, env, globals);
          if (bound != KStream.theEmptyStream)
            result = WriteVariable(env.adjoin((Frame) bound.getHead()), globals);
          break;
        }
        case 0:
        {
          if (args == Compound.nil)
          {
            bound = PairFrame.nil;
            result = ReadAllValues(env.adjoin((Frame) bound.getHead()), globals);
          }
          else bound = KStream.theEmptyStream;
          break;
        }
        default: break;
      }
      // On a failed match, the CallXOperator symbol yields the empty stream, any other symbol is
      // returned as is, and anything else throws OutOfTheLanguageException. An unknown closureid
      // leaves bound null, so null is returned.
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
