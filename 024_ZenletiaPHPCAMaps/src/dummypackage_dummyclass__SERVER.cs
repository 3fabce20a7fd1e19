/*
 * Runs a small evaluation chain: apply binds the call arguments into an environment, Evaluate
 * matches the bound m8 value, and the first matching frame leads on through EvaluateSolutions,
 * EvaluateSingle and ApplyConditions to m38. EvaluateSolutions reads a compound kept in
 * KernelSyntax.RequestAtoms.CompoundSlotE, which is shared across calls.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using KernelSyntax = Zenletia.PHPCA.Maps.RequestEnvironment;

namespace Zenletia.PHPCA.Maps
{
  [Serializable]
  public partial class dummypackage_dummyclass__SERVER : ClosureAtom
  {
    public dummypackage_dummyclass__SERVER(Environment env) : 
      base(env)
    {
    }

    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Environment env = null;
      // mmpat matches args against the m8 pattern on top of the closure's own environment, and
      // Evaluate then reads m8 back from that result.
      env = MUtils.mmpat(KernelSyntax.SymbolAtoms.m8, args, this.env);
      return this.Evaluate(env, globals);
    }

    public Flowable Evaluate(Environment env, Globals globals)
    {
      Sexp head = env.lookupVariable(KernelSyntax.SymbolAtoms.m8).getHead();
      Frame nil = PairFrame.nil;
      Flowable flowable;
      // Only the first frame z123 yields is used; an empty stream means no match, and the method
      // returns Compound.nil.
      if ((flowable = this.z123(head, nil, env, globals)) != KStream.theEmptyStream)
      {
        env = env.adjoin((Frame) flowable.getHead());
        return this.EvaluateSolutions(env, globals);
      }
      return Compound.nil;
    }

    public Flowable EvaluateSolutions(Environment env, Globals globals)
    {
      // CompoundSlotE is built on first use with a nil head and nil tail, then reused by every
      // later call.
      if (KernelSyntax.RequestAtoms.CompoundSlotE == null)
      { 
        KernelSyntax.RequestAtoms.CompoundSlotE = new Compound((Sexp) Compound.nil, (Compound) Compound.nil);
      }
      Flowable flowable1 = KernelSyntax.RequestAtoms.CompoundSlotE;
      Flowable flowable2 = this.z125((Compound) flowable1.getHead(), env, globals);
      // Unlike Evaluate, an empty result here is not returned as nil but raises
      // OutOfTheLanguageException with LetAtom.
      if ((KStream.theEmptyStream == flowable2))
        throw new OutOfTheLanguageException(KernelSyntax.RequestAtoms.LetAtom);
      // A singleton stream goes straight to EvaluateSingle with z125's first frame; otherwise
      // flatmap hands each element back to this object through GenericInternalFunction, tagged 31,
      // with env and globals.
      return (flowable1.isSingletonStream() ? EvaluateSingle(env.adjoin((Frame) flowable2.getHead()), globals) : flowable1.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface) this, 31, new object[] { env, globals })));
    }

    public Flowable EvaluateSingle(Environment env, Globals globals)
    {
      Flowable temp;
      temp = this.ApplyConditions(env, globals);
      return temp;
    }

    public Flowable ApplyConditions(Environment env, Globals globals) {
      // forceAllSolutions runs the conditional flatmap over m36 eagerly and drops its result, so
      // m38 alone supplies the return value.
      env.lookupVariable(KernelSyntax.SymbolAtoms.m36).flatmap((InternalFunction) new ifinternalfunction(2, 1, (Ifable) this, env, globals)).forceAllSolutions();
      return this.m38(env, globals);
    }
  }
}
