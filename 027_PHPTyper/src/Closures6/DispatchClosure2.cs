/*
 * Runs one of four small closure bodies, chosen by the integer id given to the constructor. Ids 0,
 * 1 and 2 accept only an empty argument list, and id 3 accepts exactly one argument. A match
 * adjoins an empty frame to the captured environment and evaluates that body. When the arguments
 * do not fit, apply falls back on the exp value it was given.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures6 {

[System.Serializable]
public class DispatchClosure2 : ClosureAtom {
    /// <summary>
    /// Accepts a list of exactly one element but binds nothing, returning PairFrame.nil as the
    /// frame; for () or a longer list the empty stream signals no match.
    /// </summary>
    public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
        Frame cframe = PairFrame.nil;
        if (exp != Compound.nil && exp.cdr == Compound.nil)
            return cframe;
        else 
            return KStream.theEmptyStream;
    }

    public Flowable ReturnFalse(Environment env, Globals globals) {
        return Globals.FALSE;
    }

    public Flowable InvokeOperatorWithNoArgs(Environment env, Globals globals) {
        return env.lookupVariable(KnownSymbols.m2672).apply((Compound)Compound.nil, null, globals);
    }

    /// <summary>
    /// Builds the one-element list (TypeLabels.m5796) on first use and stores it in the static
    /// TypeLabels.z15797, so later calls pass the same list to the function bound to
    /// KnownSymbols.m2742.
    /// </summary>
    public Flowable GetCachedArgumentList(Environment env, Globals globals) {
        return env.lookupVariable(KnownSymbols.m2742).apply((Compound)(TypeLabels.z15797 != null ? TypeLabels.z15797 : (TypeLabels.z15797 = new Compound(TypeLabels.m5796, (Compound)Compound.nil))), null, globals);
    }

    public Flowable InvokeOperatorWithEmptyFrame(Environment env, Globals globals) {
        return env.lookupVariable(KnownSymbols.m2672).apply((Compound)Compound.nil, null, globals);
    }

    private int closureid = 0;

    public DispatchClosure2(int cid, Environment env, Globals globals) : base(env) {
    closureid = cid;
}

    /// <summary>
    /// An id outside 0–3 matches no case, so cframe and result stay null and null is returned.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable result = null;
    Flowable cframe = null;
      switch (closureid)
      {
        case 3: 
            cframe = MatchSingleArgument(args, env, globals);
            // Only the head of the match result is adjoined, so the body sees one frame even if
            // more were produced.
            if(cframe != KStream.theEmptyStream) result = ReturnFalse(env.adjoin((Frame)cframe.getHead()), globals);
          break;
        case 2: 
            if(args == Compound.nil)
            {
              cframe = PairFrame.nil;
              result = InvokeOperatorWithNoArgs(env.adjoin((Frame)cframe.getHead()), globals);
            }
            else cframe = KStream.theEmptyStream;
          break;
        case 1: 
            if(args == Compound.nil)
            {
              cframe = PairFrame.nil;
              result = GetCachedArgumentList(env.adjoin((Frame)cframe.getHead()), globals);
            }
            else cframe = KStream.theEmptyStream;
          break;
        case 0: 
            if(args == Compound.nil)
            {
              cframe = PairFrame.nil;
              result = InvokeOperatorWithEmptyFrame(env.adjoin((Frame)cframe.getHead()), globals);
            }
            else cframe = KStream.theEmptyStream;
          break;
      }
    // On no match: exp equal to KnownSymbols.z12789 yields the empty stream, any SymbolAtom exp is
    // returned unchanged, and anything else throws OutOfTheLanguageException.
    if (cframe == KStream.theEmptyStream) {
        if (exp == KnownSymbols.z12789) {
            result = KStream.theEmptyStream;
        }
        else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
            result = exp;
        }
        else {
            throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
        }
    }
        return result;
  }
}
}
