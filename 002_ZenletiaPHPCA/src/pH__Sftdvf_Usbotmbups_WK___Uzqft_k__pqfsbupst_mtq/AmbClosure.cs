/*
 * A closure whose body is chosen by a numeric id, so one class serves the four procedures the type
 * constructor installs. apply matches the argument list for that id, adjoins the resulting frame
 * to the captured environment and runs the matching body. ifmethod supplies the two branches for
 * the conditional built in ExpandChoices.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {

    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.evaluator;

    [System.Serializable]
public class AmbClosure : ClosureAtom{

  public AmbClosure(int cid, Environment env, Globals globals):base(env){
          closureid = cid;
  }

  /// <summary>
  /// Label 733 returns the stored TypeKeyword value. Label 734 calls CalcType with no arguments and
  /// stores the result in TypeKeyword. Any other label returns null.
  /// </summary>
  public override Flowable ifmethod(int label, Environment env, Globals globals){
        Flowable tmp_exp = null; 
      switch(label){
       case 733: 
          tmp_exp = env.lookupVariable(KnownSymbols.TypeKeyword);
          break;
       case 734: 
          tmp_exp = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(((Compound)Compound.nil), ((Flowable)(null)), globals));
          break;
      }
    return tmp_exp;
  }

  /// <summary>
  /// Calls StringAppend on four items: the TostringStar text of LeftSide, the BitwiseOrOp token,
  /// the TostringStar text of RightSide, and SpaceText. LeftSide and RightSide must therefore be
  /// bound in the environment.
  /// </summary>
  public Flowable BuildConsList(Environment env, Globals globals){
      return env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(((Flowable)Compound.nil)), ((Flowable)(null)), globals).crossCons(((Sexp)OperatorTokens.BitwiseOrOp).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Flowable)Compound.nil)), ((Flowable)(null)), globals).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(((Flowable)Compound.nil))))), ((Flowable)(null)), globals);
  }

  public Flowable ReadFailureStack(Environment env, Globals globals){
      return env.lookupVariable(KnownSymbols.TSelf);
  }

  /// <summary>
  /// A one-element list yields a frame binding Me to that element. Nil or a longer list yields the
  /// empty stream, which apply treats as a failed match.
  /// </summary>
  public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals){
   Frame bs = PairFrame.nil;
    if(exp != Compound.nil && exp.cdr == Compound.nil){
     bs=((Frame)bs.addBinding(new Binding(KnownSymbols.Me, (Flowable)(exp.car))));
     return bs;
    }
    return KStream.theEmptyStream;
  }

  public Flowable PushSingleValue(Environment env, Globals globals){
      return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
  }

  /// <summary>
  /// Applies NullQuestion to the current TypeKeyword value, then flatmaps the result into an
  /// ifinternalfunction whose labels 734 and 733 name this closure's two ifmethod cases.
  /// </summary>
  public Flowable ExpandChoices(Environment env, Globals globals){
      return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(((Flowable)((Compound)Compound.nil))), ((Flowable)(null)), globals).flatmap(((InternalFunction)new ifinternalfunction((int)734, (int)733, ((Ifable)this), env, globals)));
  }

  public override Flowable apply(Compound args, Flowable exp, Globals globals){
   Flowable st = null, tmp_exp = null; 
       switch(closureid){
          case 3:
                 // Ids 0, 2 and 3 take no parameters, so only nil matches, with an empty frame.
                 if(args == Compound.nil){
          st=(PairFrame)PairFrame.nil;
          tmp_exp = BuildConsList(env.adjoin((Frame)(st.getHead())),globals);
        }else st = KStream.theEmptyStream;
                 break;
          case 2:
                 if(args == Compound.nil){
          st=(PairFrame)PairFrame.nil;
          tmp_exp = ReadFailureStack(env.adjoin((Frame)(st.getHead())),globals);
        }else st = KStream.theEmptyStream;
                 break;
          case 1:
                 st = BindSingleArgument(args,env,globals);
        if(st != KStream.theEmptyStream) tmp_exp = PushSingleValue(env.adjoin((Frame)(st.getHead())),globals);
                 break;
          case 0:
                 if(args == Compound.nil){
          st=(PairFrame)PairFrame.nil;
          tmp_exp = ExpandChoices(env.adjoin((Frame)(st.getHead())),globals);
        }else st = KStream.theEmptyStream;
                 break;
        }
    // When no pattern matched, a CallXOperator caller gets the empty stream and a symbol is
    // returned unchanged. Anything else raises OutOfTheLanguageException.
    if(st == KStream.theEmptyStream){
      if(exp == KnownSymbols.CallXOperator) 
            tmp_exp = KStream.theEmptyStream;
      else 
        if(exp is SymbolAtom) 
            tmp_exp = exp;
        else throw new OutOfTheLanguageException(exp);
    }
    return tmp_exp;
  }

  private int closureid = 0;
}
}
