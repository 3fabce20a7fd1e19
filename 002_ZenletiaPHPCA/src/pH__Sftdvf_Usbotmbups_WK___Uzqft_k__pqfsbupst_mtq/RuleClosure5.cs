/*
 * Implements four rule closures that share one apply entry point, which picks a body from the
 * closure id given at construction. Each body first matches the argument list into a frame of
 * bindings; if that fails, apply returns an empty stream, returns the call expression if it is a
 * symbol, or throws. A matched frame is adjoined to the captured environment, and the body then
 * reads those variables by lookup. One body resolves operand types for the left and right sides
 * and records them through UpdateOper, with the pattern helpers unwrapping :-> types.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
  using Zenletia.Kablok.Runtime;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.closures;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.utils;
  using Zenletia.Kablok.Runtime.scripters;
  using Zenletia.Kablok.Runtime.exceptions;
  using System;
  using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.springs;
  using Zenletia.Kablok.Runtime.matcher.explain;
  using Zenletia.Kablok.Runtime.matcher.transf;

  [Serializable] 
  public class RuleClosure5 : ClosureAtom{
    
    /// <summary>
    /// Returns the branch results for the labels that ExpandTypeConstraints passes to
    /// ifinternalfunction: 659 and 661 yield TRUE, 660 yields FALSE, and 662 applies the Joint
    /// functor to the bound AddType. Any other label returns null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals) {
      Flowable closureRes;
      switch(label) {
        case 661:
          closureRes = Globals.TRUE;
          break;
        case 662:
          closureRes = MUtils.the_sexecuting(KnownSymbols.Joint,env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Compound.nil),null,globals);
          break;
        case 659:
          closureRes = Globals.TRUE;
          break;
        case 660:
          closureRes = Globals.FALSE;
          break;
        default:
          return null;
      }
      return closureRes;
    }
    
    /// <summary>
    /// Succeeds only on a one-element list whose element is the CSharp symbol, or a typed
    /// expression wrapping it. It then returns an empty frame, so nothing is bound. An empty list,
    /// a longer list or any other element returns the empty stream.
    /// </summary>
    public Flowable ValidateSingleArgument(Compound exp, Environment env, Globals globals) {
      Frame result = PairFrame.nil;
      if(exp != Compound.nil && ((exp.cdr == Compound.nil))) {
        if(!exp.car.equalp(KnownSymbols.CSharp))
          if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(KnownSymbols.CSharp))
            return KStream.theEmptyStream;
        return result;
      }else
         return KStream.theEmptyStream;
    }
    
    public Flowable ProcessDefinitionBody(Environment env, Globals globals) {
      // The warning call is forced at once, so its side effect happens before the result
      // expression is built, not when a caller consumes the stream.
      env.lookupVariable(KnownSymbols.PrintWarning).apply(env.lookupVariable(KnownSymbols.LogmModNotZero).crossCons(Compound.nil),null,globals).forceAllSolutions();
      // Builds PercentPercent(ForceType($Integer(), LeftSide), ForceType($Integer(), RightSide)).
      // DollarInteger is called separately for each side.
      return env.lookupVariable(KnownSymbols.PercentPercent).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals);
    }
    
    /// <summary>
    /// Body for the zero-argument closure: it just calls DollarInteger with no arguments and
    /// returns what it gives.
    /// </summary>
    public Flowable EvaluateThunk(Environment env, Globals globals) {
      return env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil,null,globals);
    }
    
    /// <summary>
    /// Accepts exactly one argument, and only if it passes the Scope type test. It then returns a
    /// frame binding Sco to that argument, which DefineAndRunRule reads.
    /// </summary>
    public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals) {
      Frame result = PairFrame.nil;
      if(exp != Compound.nil && ((exp.cdr == Compound.nil))) {
        if(AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
          result = result.addBinding(new Binding(KnownSymbols.Sco, exp.car));
        else
           return KStream.theEmptyStream;
        return result;
      }else
         return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Order matters: each Tmp variable is computed by a pattern helper that looks up the Op
    /// variable defined on the line before it. Each definition is forced so it is evaluated before
    /// the next line runs.
    /// </summary>
    public Flowable DefineAndRunRule(Environment env, Globals globals) {
      ((Sexp) env.defineVariable(KnownSymbols.Op1Type , env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
      ((Sexp) env.defineVariable(KnownSymbols.TmpOp1Type , MatchSecondaryPattern(env, globals))).forceAllSolutions();
      ((Sexp) env.defineVariable(KnownSymbols.Op2Type , env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
      ((Sexp) env.defineVariable(KnownSymbols.TmpOp2Type , MatchPrimaryPattern(env, globals))).forceAllSolutions();
      // MyType is set from one ColonInteger call, and the two UpdateOper calls below each make
      // their own ColonInteger call.
      env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil,null,globals)).forceAllSolutions();
      ((Sexp) Compound.nil).forceAllSolutions();
      // Records the left side under Sco with its resolved Op1Type. The next line does the same for
      // the right side with Op2Type.
      env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Op1Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil,null,globals).crossCons(Compound.nil)))),null,globals).forceAllSolutions();
      env.lookupVariable(KnownSymbols.UpdateOper).apply(env.lookupVariable(KnownSymbols.Sco).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Op2Type).crossCons(env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil,null,globals).crossCons(Compound.nil)))),null,globals).forceAllSolutions();
      return env.lookupVariable(KnownSymbols.MyType);
    }
    
    /// <summary>
    /// Unwraps the head of Op2Type. For (:-&gt; a b) it binds X=a and Y=b and returns b. For any
    /// other value, TryMatchFunctor fails, the value is bound to Z and returned unchanged.
    /// </summary>
    public Flowable MatchPrimaryPattern(Environment env, Globals globals) {
      Sexp expr = env.lookupVariable(KnownSymbols.Op2Type).getHead();
      
      Flowable bindings = null;
      Frame cframe = PairFrame.nil;
      if((bindings = TryMatchFunctor(expr, cframe, env, globals)) != KStream.theEmptyStream) {
        // adjoin only changes the local env, so the X, Y or Z bindings are visible just inside
        // this method and never reach the caller's environment.
        env = env.adjoin((Frame) bindings.getHead());
        return env.lookupVariable(KnownSymbols.YVariable);
      }
      else if((bindings = AddFallbackBinding(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame) bindings.getHead());
        return env.lookupVariable(KnownSymbols.ZVariable);
      }
      else return Globals.FALSE;
    }
    
    /// <summary>
    /// Fallback match that always succeeds: it binds Z to the whole expression, whatever its shape.
    /// </summary>
    public Flowable AddFallbackBinding(Sexp expr, Frame cframe, Environment env, Globals globals) {
      cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable,expr));
      return cframe;
    }
    
    /// <summary>
    /// wfeFunctorCheckExpression returns null unless exp is headed by the :-&gt; functor; the cdr
    /// then drops the functor and keeps only its argument list.
    /// </summary>
    public Flowable TryMatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
        return BindTwoArguments((Compound) ((Compound) exp).cdr, cframe, env, globals);
      else
         return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Requires exactly two arguments. With (a b), X gets a and Y gets b. One or three arguments
    /// give the empty stream, so the caller falls back to Z.
    /// </summary>
    public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      if((exp.Length() == 2)) {
        cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable,exp.car));
        exp = (Compound) exp.cdr;
        cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable,exp.car));
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Same unwrapping as MatchPrimaryPattern, but applied to the head of Op1Type and used for
    /// TmpOp1Type.
    /// </summary>
    public Flowable MatchSecondaryPattern(Environment env, Globals globals) {
      Sexp expr = env.lookupVariable(KnownSymbols.Op1Type).getHead();
      
      Flowable bindings = null;
      Frame cframe = PairFrame.nil;
      if((bindings = TryMatchSecondaryFunctor(expr, cframe, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame) bindings.getHead());
        return env.lookupVariable(KnownSymbols.YVariable);
      }
      else if((bindings = AddDefaultBinding(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
        env = env.adjoin((Frame) bindings.getHead());
        return env.lookupVariable(KnownSymbols.ZVariable);
      }
      else return Globals.FALSE;
    }
    
    /// <summary>
    /// Always succeeds by binding Z to the unmatched expression.
    /// </summary>
    public Flowable AddDefaultBinding(Sexp expr, Frame cframe, Environment env, Globals globals) {
      cframe = cframe.addBinding(new Binding(KnownSymbols.ZVariable,expr));
      return cframe;
    }
    
    /// <summary>
    /// Passes only the arguments of a :-&gt; functor on to BindPairArguments; any other expression
    /// yields the empty stream.
    /// </summary>
    public Flowable TryMatchSecondaryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
        return BindPairArguments((Compound) ((Compound) exp).cdr, cframe, env, globals);
      else
         return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Binds X and Y only when there are exactly two arguments; any other count fails.
    /// </summary>
    public Flowable BindPairArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
      if((exp.Length() == 2)) {
        cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable,exp.car));
        exp = (Compound) exp.cdr;
        cframe = cframe.addBinding(new Binding(KnownSymbols.YVariable,exp.car));
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Binds the four positional arguments, in order, to Sco, Oper, OpType and AddType. A list of
    /// any other length matches nothing.
    /// </summary>
    public Flowable BindFourArguments(Compound exp, Environment env, Globals globals) {
      Frame result = PairFrame.nil;
      if((exp.Length() == 4)) {
        result = result.addBinding(new Binding(KnownSymbols.Sco,exp.car));
        exp = (Compound) exp.cdr;
        result = result.addBinding(new Binding(KnownSymbols.Oper,exp.car));
        exp = (Compound) exp.cdr;
        result = result.addBinding(new Binding(KnownSymbols.OpType,exp.car));
        exp = (Compound) exp.cdr;
        result = result.addBinding(new Binding(KnownSymbols.AddType,exp.car));
        return result;
      }else
         return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Tests whether Oper is a TLiteral and threads that result through two conditional steps.
    /// Their label pairs 660/659 and 662/661 are the cases ifmethod resolves.
    /// </summary>
    public Flowable ExpandTypeConstraints(Environment env, Globals globals) {
      return CheckTypeIsMatched(env, globals).flatmap(new ifinternalfunction(660, 659, this, env, globals))
      .flatmap(new ifinternalfunction(662, 661, this, env, globals));
    }
    
    /// <summary>
    /// Only the head of Oper's value is tested. The frame from CheckNotType is used just as a
    /// success signal, since the answer is reduced to TRUE or FALSE.
    /// </summary>
    public Flowable CheckTypeIsMatched(Environment env, Globals globals) {
      Sexp expr = env.lookupVariable(KnownSymbols.Oper).getHead();
      
      Flowable bindings = null;
      if((bindings = CheckNotType(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)         return Globals.TRUE;
      else {
        return Globals.FALSE;
      }
    }
    
    /// <summary>
    /// Despite its name, this succeeds, returning the frame unchanged, when expr is a TLiteral, and
    /// fails otherwise.
    /// </summary>
    public Flowable CheckNotType(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals))
        return KStream.theEmptyStream;
      else
        return cframe;
    }
    /// <summary>
    /// Selects which of the four bodies apply runs; it is fixed by the constructor.
    /// </summary>
    private int closureid = 0;
    
    public RuleClosure5(int cid, Environment env, Globals globals) : base(env){
      this.closureid = cid;
    }
    
    /// <summary>
    /// Each case binds or checks the arguments, then runs its body in the captured env extended
    /// with that frame. An id outside 0–3 leaves bindings null, so no fallback runs and null is
    /// returned.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      Flowable closureRes = null; Flowable bindings = null;
      switch(this.closureid) {
        // Id 3 takes one CSharp argument and does not bind it.
        case 3:
          bindings = ValidateSingleArgument(args,env,globals);
          if(bindings != KStream.theEmptyStream)
            closureRes = ProcessDefinitionBody(env.adjoin((Frame) bindings.getHead()),globals);
          break;
        // Id 2 takes no arguments; adjoining the empty frame adds no bindings.
        case 2:
          if(args == Compound.nil) {
            bindings = PairFrame.nil;
            closureRes = EvaluateThunk(env.adjoin((Frame) bindings.getHead()),globals);
          }else
             bindings = KStream.theEmptyStream;
          break;
        // Id 1 takes a single Scope-typed argument as Sco.
        case 1:
          bindings = BindTypedArgument(args,env,globals);
          if(bindings != KStream.theEmptyStream)
            closureRes = DefineAndRunRule(env.adjoin((Frame) bindings.getHead()),globals);
          break;
        // Id 0 takes four arguments: scope, operator, operator type and added type.
        case 0:
          bindings = BindFourArguments(args,env,globals);
          if(bindings != KStream.theEmptyStream)
            closureRes = ExpandTypeConstraints(env.adjoin((Frame) bindings.getHead()),globals);
          break;
      }
      // A failed match returns the empty stream when exp is CallXOperator, or exp itself if it is
      // any other symbol. Any other exp raises OutOfTheLanguageException.
      if(bindings == KStream.theEmptyStream)
        if (exp == KnownSymbols.CallXOperator)
          closureRes = KStream.theEmptyStream;
        else if (exp is SymbolAtom)
          closureRes = exp;
        else throw new OutOfTheLanguageException(exp);
      return closureRes;
    }
  }
}
