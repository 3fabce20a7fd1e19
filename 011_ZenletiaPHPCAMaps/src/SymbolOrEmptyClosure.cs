/*
 * Closure whose result depends on its id and arguments: with id 0 and no arguments it returns
 * Compound.nil; with id 0 and arguments it returns the empty stream when exp is m468.m474, exp
 * itself when exp is a SymbolAtom, and throws OutOfTheLanguageException otherwise.
 */
namespace Zenletia.PHPCA.Maps
{
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  [System.Serializable]
  public class SymbolOrEmptyClosure : ClosureAtom
  {
    public Flowable NilCompoundResult(Environment env, Globals globals) => Compound.nil;
    int closureid = 0;

    public SymbolOrEmptyClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;

    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable flowable = null;
      Flowable cframe = null;

      int cid = closureid;
      if (cid == 0)
      {
        if (args == Compound.nil)
        {
          cframe = PairFrame.nil;
          flowable = NilCompoundResult(env.adjoin((Frame) cframe.getHead()), globals);
        }
        else
          cframe = KStream.theEmptyStream;
      }

      // With a nonzero id cframe stays null, so this branch is skipped and apply returns null.
      if (cframe == KStream.theEmptyStream)
      {
        if (exp == m468.m474)
          flowable = KStream.theEmptyStream;
        else if (exp is SymbolAtom)
          flowable = exp;
        else
          throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
      }

      return flowable;
    }
  }
}
