/*
 * Defines a runtime type whose constructor accepts exactly one argument, binds it as Expression,
 * and then fills the environment given to execbody with variables and closures. The BindingClosure
 * ids share that environment: id 1 stores its one argument in TSelf, id 2 reads TSelf back, id 3
 * string-appends NotOp, the string form of Expression and SpaceText, and id 0 tests TypeKeyword
 * with NullQuestion and routes the result into ifmethod. The steps in execbody must run in their
 * written order, because later steps call or overwrite variables that earlier steps define.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
    /// <summary>
    /// One closure class whose behaviour is selected by an integer id, so each registered variable
    /// gets its own body.
    /// </summary>
    [System.Serializable] 
    public class BindingClosure : ClosureAtom {
      /// <summary>
      /// Read only by apply's switch; ids other than 0 to 3 match no case, leaving result and
      /// matchresult null, so apply returns null.
      /// </summary>
      private int closureid = 0;
      public BindingClosure(int cid, Environment env, Globals globals) : base(env){
        this.closureid = cid;
      }
      /// <summary>
      /// Branch bodies for ExpandList: 709 returns the current TypeKeyword, and 710 stores the
      /// result of calling CalcType with no arguments into TypeKeyword; any other label yields
      /// null.
      /// </summary>
      public override Flowable ifmethod(int label, Environment env, Globals globals) {
        Flowable result = null;
        switch(label){
          case 709: result = env.lookupVariable(KnownSymbols.TypeKeyword); break;
          case 710: result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals)); break;
        };
        return result;
      }
      public Flowable BuildPairList(Environment env, Globals globals) {
        // Calls StringAppend on the three-element list NotOp, tostring* applied to Expression,
        // SpaceText, in that order.
        return env.lookupVariable(KnownSymbols.StringAppend).apply(((Sexp)OperatorTokens.NotOp).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.Expression).crossCons(Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(Compound.nil))), null, globals);
      }
      public Flowable GetStoredValue(Environment env, Globals globals) {
        return env.lookupVariable(KnownSymbols.TSelf);
      }
      public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;
        // Accepts exactly one argument: a nil list or a list of two or more gives the empty
        // stream, which apply treats as a failed match.
        if (exp != Compound.nil && exp.cdr == Compound.nil){
          frame = frame.addBinding(new Binding(KnownSymbols.Me,exp.car));
          return frame;
        }
        return KStream.theEmptyStream;
      }
      public Flowable StoreSingleArgument(Environment env, Globals globals) {
        return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
      }
      public Flowable ExpandList(Environment env, Globals globals) {
        // The NullQuestion result is flat-mapped through ifinternalfunction with labels 710 and
        // 709, which calls back into this object's ifmethod.
        return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(710, 709, (Ifable)this, env, globals));
      }
      public override Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null;
        Flowable matchresult = null;
        switch(this.closureid) {
          case 3: {
            // Ids 0, 2 and 3 take no arguments; any argument turns the call into a failed match.
            if (args == Compound.nil){
              matchresult = PairFrame.nil;
              // Adjoins an empty frame so the body runs in a fresh scope over the captured
              // environment.
              result = BuildPairList(env.adjoin((Frame)matchresult.getHead()), globals);
            } else matchresult = KStream.theEmptyStream;
            break;
          };
          case 2: {
            if (args == Compound.nil){
              matchresult = PairFrame.nil;
              result = GetStoredValue(env.adjoin((Frame)matchresult.getHead()), globals);
            } else matchresult = KStream.theEmptyStream;
            break;
          };
          case 1: {
            matchresult = MatchSingleArgument(args, env, globals);
            if (matchresult != KStream.theEmptyStream) result = StoreSingleArgument(env.adjoin((Frame)matchresult.getHead()), globals);
            break;
          };
          case 0: {
            if (args == Compound.nil){
              matchresult = PairFrame.nil;
              result = ExpandList(env.adjoin((Frame)matchresult.getHead()), globals);
            } else matchresult = KStream.theEmptyStream;
            break;
          };
        };
        // On a failed match, CallXOperator yields the empty stream, any other symbol is returned
        // unchanged, and anything else throws.
        if (matchresult == KStream.theEmptyStream) if (exp == KnownSymbols.CallXOperator) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
        return result;
      }
    }
    [System.Serializable] 
    public class CoreTypeConstructor : TypeConstructor {
      public static Flowable DefineType(SymbolAtom functor, Environment env, Globals globals){
        return env.defineVariable(functor, new CoreTypeConstructor(env, globals));
      }
      public override void execbody(Environment env, Globals globals) {
        RegisterHeadOperations(env, globals).forceAllSolutions();
        RegisterConsOperations(env, globals).forceAllSolutions();
        RegisterIteratorOperations(env, globals).forceAllSolutions();
        // Replaces the nil TypeKeyword from RegisterHeadOperations with the result of calling
        // DollarBoolean with no arguments.
        env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
        env.defineVariable(KnownSymbols.Trans, new GuardClosure(2, env, globals));
      }
      public Flowable RegisterIteratorOperations(Environment env, Globals globals) {
        // Calls Myself, closure id 1, with Self, which stores Self into TSelf.
        env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
        ((Sexp)env.defineVariable(KnownSymbols.TostringName, new BindingClosure(3, env, globals))).forceAllSolutions();
        ((Sexp)env.defineVariable(KnownSymbols.UpdateOper, new GuardClosure(0, env, globals))).forceAllSolutions();
        return env.defineVariable(KnownSymbols.ToType, new GuardClosure(1, env, globals));
      }
      public Flowable RegisterHeadOperations(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil)).forceAllSolutions();
        return env.defineVariable(KnownSymbols.GetExpType, new BindingClosure(0, env, globals));
      }
      public Flowable RegisterConsOperations(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(KnownSymbols.TSelf, Compound.nil)).forceAllSolutions();
        ((Sexp)env.defineVariable(KnownSymbols.Myself, new BindingClosure(1, env, globals))).forceAllSolutions();
        ((Sexp)env.defineVariable(KnownSymbols.MyType, Compound.nil)).forceAllSolutions();
        return env.defineVariable(KnownSymbols.Clone, new BindingClosure(2, env, globals));
      }
      /// <summary>
      /// Binds the constructor's one argument as Expression, which id 3 reads; any other argument
      /// count fails.
      /// </summary>
      public override Flowable match(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;
        if (exp != Compound.nil && exp.cdr == Compound.nil){
          frame = frame.addBinding(new Binding(KnownSymbols.Expression,exp.car));
          return frame;
        }
        return KStream.theEmptyStream;
      }
      public CoreTypeConstructor(Environment e, Globals g) : base(KnownSymbols.DollarBang) {
        this.env = e;
        this.globals = g;
        this.type = KnownSymbols.VjExpression;
        // Defines VjExpression in the given environment as this constructor object.
        e.defineVariable(KnownSymbols.VjExpression, this);
      }
    }
}
