/*
 * Translates two call shapes, and closureid picks which one. With id 1, a single (op expression)
 * argument is bound to Op and Expression, and RunConditionalForm picks a percent-prefixed
 * increment or decrement symbol, running a type test on the operand on the way. With id 0, an
 * (operator left right) form plus one extended expression feeds EvaluateDefinition, which fills
 * Result. Each matcher returns a Frame on success or KStream.theEmptyStream on failure, and frames
 * are adjoined onto the closure's environment before the runners read them by symbol. Deferred
 * steps go through flatmap: GenericInternalFunction labels come back into call, and
 * ifinternalfunction labels into ifmethod.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
  /// <summary>
  /// The definition of sExpression class
  /// </summary>
[System.Serializable]
  public class ConditionalClosure3 : ClosureAtom
  {
  /// <summary>
  /// Selects the body that apply runs; its switch handles the values 1 and 0.
  /// </summary>
  private int closureid = 0;
  
  /// <summary>
  /// The environment goes to the ClosureAtom base, and it is later read back as this.env whenever a
  /// match frame is adjoined.
  /// </summary>
  public ConditionalClosure3(int cid, Environment env, Globals globals) : base(env) { closureid=cid; }
  
  /// <summary>
  /// Function to execute one flow of the procedure.
  /// </summary>
  /// <param name="args">Arguments of the call</param>
  /// <param name="exp">Current continuation of the call</param>
  /// <throws>OutOfTheLanguageException</throws>
  /// <returns>Flow with the result of the call</returns>
  public override Flowable apply(Compound args, Flowable exp, Globals globals)
  {
  	// flow receives the runner's result when the arguments match.
  	Flowable flow = null;
  	// newflow keeps the matcher's output, so that after the switch a failed match can be told
  	// apart by comparing it with KStream.theEmptyStream.
  	Flowable newflow = null;
    switch (this.closureid)
    {
      // Arguments must be one element, a two-item list such as ((op expression)), which binds Op
      // and Expression.
      case 1:
  newflow = EvaluateSingleOperand(args,(Environment) this.env, globals);
  // The else below belongs to the inner if. When the match fails, neither branch runs and flow
  // stays null; the failure is handled after the switch.
  if (newflow != KStream.theEmptyStream)
  if (exp != SymbolCatalog.CallXOperatorSymbol) flow = RunConditionalForm(((Environment) this.env).adjoin((Frame) (newflow.getHead())),globals);
  else
  {
  // With CallXOperatorSymbol as continuation, every frame in the stream is processed through label
  // 7 of call; the other path uses only the first frame, via getHead.
  Flowable newflows=newflow;
  ClosureAtom closure=this;
  int cid=7;
  object[] aux = {globals};
  flow = newflows.flatmap(new GenericInternalFunction(closure,cid,aux));
  }
  break;
      // Arguments must look like ((operator left right) extended), giving Operator, LeftSide,
      // RightSide and ExtendedExp.
      case 0:
  newflow = EvaluateSequence(args,(Environment) this.env, globals);
  if (newflow != KStream.theEmptyStream)
  if (exp != SymbolCatalog.CallXOperatorSymbol) flow = EvaluateDefinition(((Environment) this.env).adjoin((Frame) (newflow.getHead())),globals);
  else
  {
  Flowable newflows=newflow;
  ClosureAtom closure=this;
  // Label 3 in call adjoins each frame to the closure environment and runs EvaluateDefinition on
  // it.
  int cid=3;
  object[] aux = {globals};
  flow = newflows.flatmap(new GenericInternalFunction(closure,cid,aux));
  }
  break;
    }
    // Failure reply: under CallXOperatorSymbol the empty stream goes back as "no solutions", a
    // symbol continuation is returned unchanged, and any other continuation raises
    // OutOfTheLanguageException.
    if (newflow == KStream.theEmptyStream) 
	  {
		if(exp == SymbolCatalog.CallXOperatorSymbol)
	    	return KStream.theEmptyStream;
        else if(exp is SymbolAtom)
        	return exp;
        else  throw new OutOfTheLanguageException(exp); 
      }
    return flow;
  }

  /// <summary>
  /// Function to execute one flow of the procedure.
  /// </summary>
  /// <param name="label">Identify the behavior of the call</param>
  /// <param name="env">Context of the call</param>
  /// <param name="globals">Global Environment</param>
  /// <returns>Flow with the result of the call</returns>
  public override Flowable ifmethod(int label, Environment env, Globals globals)
  {
    // Labels are the branch codes given to ifinternalfunction: 1015 to 1018 come from
    // RunConditionalForm and 899 to 902 from EvaluateDefinition. Each case yields the value of one
    // branch.
    Flowable result = null;
    switch (label)
    {
    case 1017:
    result = Globals.TRUE;
    break;
    case 1018:
    // Builds a warning from LogmMemberNotSup, the IncDecNumericError literal and StrOp, which
    // holds the operator text set by ClassifyForm. It passes PrintWarning's result to the
    // AddPreStats entry of StatementsControl.
    result = MUtils.the_sexecuting(SymbolCatalog.AddPreStatsSymbol,env.lookupVariable(SymbolCatalog.StatementsControlSymbol)).apply(
env.lookupVariable(SymbolCatalog.PrintWarningSymbol).apply(env.lookupVariable(SymbolCatalog.LogmMemberNotSupSymbol).crossCons(((Sexp)PhpLiterals.IncDecNumericError).crossCons(env.lookupVariable(SymbolCatalog.StrOpSymbol).crossCons(Compound.nil))),null,globals)
.crossCons(Compound.nil),null,globals);
    break;
	// Together with 1016, this turns the numeric-type test from RunConditionalForm into a plain
	// TRUE or FALSE for the next ifinternalfunction.
	case 1015:
	result = Globals.TRUE;
	break;
	case 1016:
	result = Globals.FALSE;
	break;
    // Result becomes TryToContractOperation applied to TargetLanguage, the arrow-token form of
    // ExtendedExp, and the left and right types.
    case 901:
    result = env.setVariable(SymbolCatalog.ResultSymbol,env.lookupVariable(SymbolCatalog.TryToContractOperationSymbol).apply(env.lookupVariable(SymbolCatalog.TargetLanguageSymbol).crossCons(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.ExtendedExpSymbol).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(env.lookupVariable(SymbolCatalog.RigthTypeSymbol).crossCons(Compound.nil)))),null,globals));
    break;
    // Result becomes the symbol chosen by EvaluateFormDispatch, applied to the arrow-token form of
    // LeftSide and to RightSide forced to the left type.
    case 902:
    result = env.setVariable(SymbolCatalog.ResultSymbol,EvaluateFormDispatch(env,globals).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals));
    break;
    case 899:
    result = Globals.TRUE;
    break;
    case 900:
    // CurrentStatement is switched to ExtendedExp only for the length of EvaluateDefinition, which
    // restores the old value at its end.
    result = env.setVariable(SymbolCatalog.CurrentStatementSymbol,env.lookupVariable(SymbolCatalog.ExtendedExpSymbol));
    break;
    }
    return result;
}

 /// <summary>
 /// Accepts only a one-element argument list. For example, ((x y)) goes on to MatchSingleArgument
 /// with (x y), while () or ((x y) z) give the empty stream.
 /// </summary>
 public  Flowable EvaluateSingleOperand(Compound exp, Environment env, Globals globals) {
    Frame cframe=PairFrame.nil;
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.cdr)) == Compound.nil)){
    return MatchSingleArgument(exp.car,cframe,env,globals);
    }else return KStream.theEmptyStream;
  }

 public  Flowable MatchSingleArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
    // wfeCheckExpression returns null to reject. Otherwise its returned value replaces exp and is
    // treated as a Compound.
    if ((exp=WfeHelper.wfeCheckExpression(exp)) != null){
    return BindTwoArguments((Compound) exp,cframe,env,globals);
    }else return KStream.theEmptyStream;
  }

 public  Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
    // Requires exactly two items: (x y) binds Op to x and Expression to y, and (x) or (x y z)
    // fail.
    if ((exp.Length() == (long) 2)){
		cframe = cframe.addBinding(new Binding(SymbolCatalog.OpSymbol,(Flowable) ((Sexp)exp.car)));
		exp = ((Compound)exp.cdr);
		cframe = cframe.addBinding(new Binding(SymbolCatalog.ExpressionSymbol,(Flowable) ((Sexp)exp.car)));
    return cframe;}else return KStream.theEmptyStream;
  }

 /// <summary>
 /// Order matters here. ExpressionType comes from GetType on Expression, and StrOp is defined as an
 /// empty string before ClassifyForm runs, because the Complete methods change StrOp with
 /// setVariable instead of defining it. OpRes then holds the symbol that ClassifyForm returns.
 /// </summary>
 public  Flowable RunConditionalForm(Environment env, Globals globals) {
    ((Sexp)env.defineVariable(SymbolCatalog.ExpressionTypeSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply((env.lookupVariable(SymbolCatalog.ExpressionSymbol)).crossCons(Compound.nil),(Flowable) null,globals))).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolCatalog.StrOpSymbol, (Flowable)PhpLiterals.EmptyString)).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolCatalog.OpResSymbol, ClassifyForm(env,globals))).forceAllSolutions();
    // Tests whether ExpressionType is Integer; labels 6, 5 and 4 go on to try Float and then
    // Double. The boolean then passes through 1016/1015 and 1018/1017 in ifmethod.
    // forceAllSolutions makes the whole chain, and its warning, run now.
    env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.ExpressionTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.IntegerTypeSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals)
    .flatmap(new GenericInternalFunction(this, 6, new object[] {env,globals}))
    .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1016, 1015,this,env,globals))
    .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1018, 1017,this,env,globals))
    .forceAllSolutions();
    // Applies the value bound to OpRes, the percent symbol from ClassifyForm, to the arrow-token
    // form of Expression.
    return env.lookupVariable(SymbolCatalog.OpResSymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.ExpressionSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
  }

 public  Flowable ReduceOnFalse(Sexp arg, Environment env, Globals globals) {
    // The condition must already be a constant; a symbolic value cannot be tested against FALSE,
    // so evaluation stops with an exception.
    if (((Sexp)arg).symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
    // Acts as one step of an "or": any non-FALSE value passes straight through. On FALSE, the
    // Float test runs next and its result goes to label 5.
    if (((Sexp)arg) == Globals.FALSE){
    return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.ExpressionTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.FloatTypeSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals).flatmap(new GenericInternalFunction(this, 5, new object[] {env,globals}));
    }else return arg;
  }

 /// <summary>
 /// Second step of the same "or": on FALSE it tries DoubleTypeSymbol and hands the answer to label
 /// 4.
 /// </summary>
 public  Flowable ReduceOnFalseAlternate(Sexp arg, Environment env, Globals globals) {
    if (((Sexp)arg).symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
    if (((Sexp)arg) == Globals.FALSE){
    return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.ExpressionTypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.DoubleTypeSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals).flatmap(new GenericInternalFunction(this, 4, new object[] {env,globals}));
    }else return arg;
  }

 /// <summary>
 /// Last step of the Integer/Float/Double chain, so by this point a FALSE stays FALSE and the chain
 /// ends.
 /// </summary>
 public  Flowable CollapseFalseResult(Sexp arg, Environment env, Globals globals) {
    if (((Sexp)arg).symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
    if (((Sexp)arg) == Globals.FALSE){
    return Globals.FALSE;
    }else return arg;
  }

 /// <summary>
 /// Checks the head of Op against PreDecrement, PreIncrement and PostDecrement in that order, and
 /// anything else falls to the default. Each branch sets StrOp and returns the matching percent
 /// symbol; for example, PreIncrement gives IncrementOperator and PercentPreIncrementSymbol.
 /// </summary>
 public  Flowable ClassifyForm(Environment env, Globals globals) {
    // Only the first value of Op is classified.
    Sexp lambdaexps=env.lookupVariable(SymbolCatalog.OpSymbol).getHead();
    Frame aframe=PairFrame.nil;
    Flowable newframe;
    if ((newframe=MatchDefineForm(lambdaexps,aframe,env,globals)) != KStream.theEmptyStream) {
    env = env.adjoin(((Frame) (newframe.getHead())));
    return CompleteWithThird(env,globals);
    }else if ((newframe=MatchLambdaForm(lambdaexps,aframe,env,globals)) != KStream.theEmptyStream) {
    env = env.adjoin(((Frame) (newframe.getHead())));
    return CompleteWithFirst(env,globals);
    }else if ((newframe=MatchLetForm(lambdaexps,aframe,env,globals)) != KStream.theEmptyStream) {
    env = env.adjoin(((Frame) (newframe.getHead())));
    return CompleteWithSecond(env,globals);
    }else {  
    // No symbol matched, so an empty frame is adjoined and the post-increment default applies.
    newframe = PairFrame.nil;
    env = env.adjoin(((Frame) (newframe.getHead())));
    return CompleteWithDefault(env,globals);
    }
  }

 /// <summary>
 /// Default case: StrOp gets IncrementOperator and the result is PercentPostIncrementSymbol.
 /// </summary>
 public  Flowable CompleteWithDefault(Environment env, Globals globals) {
    env.setVariable(SymbolCatalog.StrOpSymbol, (Flowable)PhpLiterals.IncrementOperator).forceAllSolutions();
    return SymbolCatalog.PercentPostIncrementSymbol;
  }

 /// <summary>
 /// PostDecrement case: StrOp gets DecrementOperator and the result is PercentPostDecrementSymbol.
 /// </summary>
 public  Flowable CompleteWithSecond(Environment env, Globals globals) {
    env.setVariable(SymbolCatalog.StrOpSymbol, (Flowable)PhpLiterals.DecrementOperator).forceAllSolutions();
    return SymbolCatalog.PercentPostDecrementSymbol;
  }

 public  Flowable MatchLetForm(Sexp expr, Frame cframe, Environment env, Globals globals) {
    // Matches either the bare symbol or a typed expression whose inner expression equals it.
    // Nothing is bound, so the frame comes back unchanged.
    if ((((Sexp)expr).equalp(SymbolCatalog.PostDecrementSymbol)) || (((Sexp)expr).typedExpressionp() && ((Sexp)expr).getExpression().equalp(SymbolCatalog.PostDecrementSymbol))){
    return cframe;}else return KStream.theEmptyStream;
  }

 /// <summary>
 /// PreIncrement case: StrOp gets IncrementOperator and the result is PercentPreIncrementSymbol.
 /// </summary>
 public  Flowable CompleteWithFirst(Environment env, Globals globals) {
    env.setVariable(SymbolCatalog.StrOpSymbol, (Flowable)PhpLiterals.IncrementOperator).forceAllSolutions();
    return SymbolCatalog.PercentPreIncrementSymbol;
  }

 public  Flowable MatchLambdaForm(Sexp expr, Frame cframe, Environment env, Globals globals) {
    if ((((Sexp)expr).equalp(SymbolCatalog.PreIncrementSymbol)) || (((Sexp)expr).typedExpressionp() && ((Sexp)expr).getExpression().equalp(SymbolCatalog.PreIncrementSymbol))){
    return cframe;}else return KStream.theEmptyStream;
  }

 /// <summary>
 /// PreDecrement case: StrOp gets DecrementOperator and the result is PercentPreDecrementSymbol.
 /// </summary>
 public  Flowable CompleteWithThird(Environment env, Globals globals) {
    env.setVariable(SymbolCatalog.StrOpSymbol, (Flowable)PhpLiterals.DecrementOperator).forceAllSolutions();
    return SymbolCatalog.PercentPreDecrementSymbol;
  }

 public  Flowable MatchDefineForm(Sexp expr, Frame cframe, Environment env, Globals globals) {
    if ((((Sexp)expr).equalp(SymbolCatalog.PreDecrementSymbol)) || (((Sexp)expr).typedExpressionp() && ((Sexp)expr).getExpression().equalp(SymbolCatalog.PreDecrementSymbol))){
    return cframe;}else return KStream.theEmptyStream;
  }

 /// <summary>
 /// Matches the first argument as a three-item form. Label 2 then sends the rest of the list and
 /// the new frame to BindSingleArgument, so both parts must match.
 /// </summary>
 public  Flowable EvaluateSequence(Compound exp, Environment env, Globals globals) {
    Frame cframe=PairFrame.nil;
    if (((Sexp)exp) != Compound.nil){
    return EvaluateExpression(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this, 2, new object[] {((Compound)exp.cdr),env,globals}));
    }else return KStream.theEmptyStream;
  }

 /// <summary>
 /// The remaining arguments must be exactly one element. For example, (e) binds ExtendedExp to e,
 /// while () or (e f) give the empty stream.
 /// </summary>
 public  Flowable BindSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.cdr)) == Compound.nil)){
		cframe = cframe.addBinding(new Binding(SymbolCatalog.ExtendedExpSymbol,(Flowable) ((Sexp)(exp.car))));
    return cframe;}else return KStream.theEmptyStream;
  }

 public  Flowable EvaluateExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if ((exp=WfeHelper.wfeCheckExpression(exp)) != null){
    return BindThreeArguments((Compound) exp,cframe,env,globals);
    }else return KStream.theEmptyStream;
  }

 public  Flowable BindThreeArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
    // Requires exactly three items: (op l r) binds Operator to op, LeftSide to l and RightSide to
    // r.
    if ((exp.Length() == (long) 3)){
		cframe = cframe.addBinding(new Binding(SymbolCatalog.OperatorSymbol,(Flowable) ((Sexp)exp.car)));
		exp = ((Compound)exp.cdr);
		cframe = cframe.addBinding(new Binding(SymbolCatalog.LeftSideSymbol,(Flowable) ((Sexp)exp.car)));
		exp = ((Compound)exp.cdr);
		cframe = cframe.addBinding(new Binding(SymbolCatalog.RightSideSymbol,(Flowable) ((Sexp)exp.car)));
    return cframe;}else return KStream.theEmptyStream;
  }

 /// <summary>
 /// Saves CurrentStatement first so it can be put back on the way out, after case 900 may have
 /// replaced it. Result is defined as nil before the test chain so that case 901 or 902 can update
 /// it with setVariable.
 /// </summary>
 public  Flowable EvaluateDefinition(Environment env, Globals globals) {
    ((Sexp)env.defineVariable(SymbolCatalog.OldCurrentStatementSymbol, env.lookupVariable(SymbolCatalog.CurrentStatementSymbol))).forceAllSolutions();
    // If OriginalExp equals CurrentStatement, case 900 swaps in ExtendedExp; otherwise case 899
    // does nothing more than yield TRUE.
    env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.OriginalExpSymbol).crossCons(env.lookupVariable(SymbolCatalog.CurrentStatementSymbol).crossCons(Compound.nil)),(Flowable) null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(900, 899,this,env,globals)).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply((env.lookupVariable(SymbolCatalog.LeftSideSymbol)).crossCons(Compound.nil),(Flowable) null,globals))).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolCatalog.RigthTypeSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply((env.lookupVariable(SymbolCatalog.RightSideSymbol)).crossCons(Compound.nil),(Flowable) null,globals))).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolCatalog.ResultSymbol, (Flowable)Compound.nil)).forceAllSolutions();
    // Tests whether the left type is Integer, and through labels 1 and 0 whether it is
    // StringOperator; case 902 or 901 then fills Result. The chain is forced so Result is set
    // before it is read at the end.
    env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(env.lookupVariable(SymbolCatalog.IntegerTypeSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)),(Flowable) null,globals)
                .flatmap(new GenericInternalFunction(this, 1, new object[] {env,globals}))
                .flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(902, 901,this,env,globals))
                .forceAllSolutions();
		// Puts CurrentStatement back to the saved value, so the swap made by case 900 does not
		// outlive this call.
		env.setVariable(SymbolCatalog.CurrentStatementSymbol, env.lookupVariable(SymbolCatalog.OldCurrentStatementSymbol)).forceAllSolutions() ;
		return env.lookupVariable(SymbolCatalog.ResultSymbol);
  }

 /// <summary>
 /// On FALSE, tries the StringOperator type for the left side and passes the answer to label 0. Any
 /// other value passes through.
 /// </summary>
 public  Flowable ReduceUnlessFalse(Sexp arg, Environment env, Globals globals) {
    if (((Sexp)arg).symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
    if (((Sexp)arg) == Globals.FALSE){
    return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(env.lookupVariable(SymbolCatalog.StringOperatorSymbol).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals).flatmap(new GenericInternalFunction(this, 0, new object[] {env,globals}));
    }else return arg;
  }

 /// <summary>
 /// Ends the left-type chain, so a FALSE stays FALSE.
 /// </summary>
 public  Flowable CollapseFalseValue(Sexp arg, Environment env, Globals globals) {
    if (((Sexp)arg).symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
    if (((Sexp)arg) == Globals.FALSE){
    return Globals.FALSE;
    }else return arg;
  }

 public  Flowable EvaluateFormDispatch(Environment env, Globals globals) {
    // The Operator symbol is turned into a string and only its first value is matched against the
    // three character patterns.
    Sexp lambdaexps=env.lookupVariable(SymbolCatalog.SymbolToStringSymbol).apply((env.lookupVariable(SymbolCatalog.OperatorSymbol)).crossCons(Compound.nil),null,globals).getHead();
    Frame aframe=PairFrame.nil;
    Flowable newframe;
    // The order is needed: the twelve-character pattern and the seven-character prefix both start
    // with DollarChar, so testing the plain DollarChar prefix first would catch them too.
    if ((newframe=MatchTwelveElementStart(lambdaexps,aframe,env,globals)) != KStream.theEmptyStream) 
	{
    env = env.adjoin(((Frame) (newframe.getHead())));
    // The Percent, Plus, Equals character list is built once into PhpLiterals.CompoundSlotA and
    // reused on later calls.
    return env.lookupVariable(SymbolCatalog.StringToSymbolSymbol).apply(env.lookupVariable(SymbolCatalog.StringSymbol).apply(PhpLiterals.CompoundSlotA != null ? PhpLiterals.CompoundSlotA : (PhpLiterals.CompoundSlotA=new Compound((Sexp)PhpLiterals.PercentChar,new Compound((Sexp)PhpLiterals.PlusChar,new Compound((Sexp)PhpLiterals.EqualsChar,Compound.nil)))),null,globals).crossCons(Compound.nil),null,globals);
    }
	else if ((newframe=MatchStringAtom(lambdaexps,aframe,env,globals)) != KStream.theEmptyStream) 
	{
    env = env.adjoin(((Frame) (newframe.getHead())));
    // Makes the symbol from PercentChar, then the characters bound to Bit, then EqualsChar.
    return env.lookupVariable(SymbolCatalog.StringToSymbolSymbol).apply(env.lookupVariable(SymbolCatalog.StringSymbol).apply(((Sexp)PhpLiterals.PercentChar).crossCons(env.lookupVariable(SymbolCatalog.BitSymbol).crossAppend(((Sexp)PhpLiterals.EqualsChar).crossCons(Compound.nil))),null,globals).crossCons(Compound.nil),null,globals);
    }else if ((newframe=MatchStringAtomForm(lambdaexps,aframe,env,globals)) != KStream.theEmptyStream) 
	{
    env = env.adjoin(((Frame) (newframe.getHead())));
    // Makes the symbol from PercentChar followed by the characters bound to S0.
    return env.lookupVariable(SymbolCatalog.StringToSymbolSymbol).apply(env.lookupVariable(SymbolCatalog.StringSymbol).apply(((Sexp)PhpLiterals.PercentChar).crossCons(env.lookupVariable(SymbolCatalog.S0Symbol).crossAppend(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
    }else return Globals.FALSE;
  }

 /// <summary>
 /// Only a StringAtom can match; its characters are matched as a list.
 /// </summary>
 public  Flowable MatchStringAtomForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is StringAtom){
    return StripQuoteHead(((StringAtom) exp).toCharList(),cframe,env,globals);
    }else return KStream.theEmptyStream;
  }

 /// <summary>
 /// Needs DollarChar as the first character. For example, the characters $ x y match with S0 bound
 /// to x y, while an empty list or a different first character fails.
 /// </summary>
 public  Flowable StripQuoteHead(Compound exp, Frame cframe, Environment env, Globals globals) {
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.car)).equalp(PhpLiterals.DollarChar)))
    exp = ((Compound)exp.cdr);
    else return KStream.theEmptyStream;
    return MakeSegmentBinding(((Compound)exp),((Compound)exp),cframe,env,globals);
  }

 public  Flowable MakeSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		// Binds the segment from exp through to the end of the list, which is all the characters
		// that are left.
		cframe = cframe.addBinding(new Binding(SymbolCatalog.S0Symbol,(Flowable) new SegmentAtom(exp,Compound.nil)));
    return cframe;
  }

 /// <summary>
 /// Only a StringAtom can match; its characters go to the prefix check.
 /// </summary>
 public  Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is StringAtom){
    return MatchSixKeywordHeader(((StringAtom) exp).toCharList(),cframe,env,globals);
    }else return KStream.theEmptyStream;
  }

 /// <summary>
 /// Checks seven leading characters one at a time: DollarChar, CharE, CharQ, CharU, CharA, CharL,
 /// MinusChar. Each step tests for nil first, so a shorter string fails instead of reading past the
 /// end.
 /// </summary>
 public  Flowable MatchSixKeywordHeader(Compound exp, Frame cframe, Environment env, Globals globals) {
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.car)).equalp(PhpLiterals.DollarChar)))
    exp = ((Compound)exp.cdr);
    else return KStream.theEmptyStream;
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.car)).equalp(PhpLiterals.CharE)))
    exp = ((Compound)exp.cdr);
    else return KStream.theEmptyStream;
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.car)).equalp(PhpLiterals.CharQ)))
    exp = ((Compound)exp.cdr);
    else return KStream.theEmptyStream;
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.car)).equalp(PhpLiterals.CharU)))
    exp = ((Compound)exp.cdr);
    else return KStream.theEmptyStream;
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.car)).equalp(PhpLiterals.CharA)))
    exp = ((Compound)exp.cdr);
    else return KStream.theEmptyStream;
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.car)).equalp(PhpLiterals.CharL)))
    exp = ((Compound)exp.cdr);
    else return KStream.theEmptyStream;
    if ((((Sexp)exp) != Compound.nil) && (((Sexp)(exp.car)).equalp(PhpLiterals.MinusChar)))
    exp = ((Compound)exp.cdr);
    else return KStream.theEmptyStream;
    // Whatever follows the prefix, possibly nothing, is bound to Bit.
    return MakeSegmentBindingTail(((Compound)exp),((Compound)exp),cframe,env,globals);
  }

 public  Flowable MakeSegmentBindingTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		cframe = cframe.addBinding(new Binding(SymbolCatalog.BitSymbol,(Flowable) new SegmentAtom(exp,Compound.nil)));
    return cframe;
  }

 public  Flowable MatchTwelveElementStart(Sexp exp, Frame cframe, Environment env, Globals globals) {
    if (exp is StringAtom){
    return MatchTwelveElementForm(((StringAtom) exp).toCharList(),cframe,env,globals);
    }else return KStream.theEmptyStream;
  }

 public  Flowable MatchTwelveElementForm(Compound exp, Frame cframe, Environment env, Globals globals) {
    // The length check comes first, so the twelve steps below can read car without a nil test. The
    // string must end exactly at EqualsChar.
    if (exp.Length() == (long) 12)
    {
    if (((Sexp)(exp.car)).equalp(PhpLiterals.DollarChar)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharS)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharT)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharR)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.MinusChar)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharC)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharO)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharN)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharC)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharA)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.CharT)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    if (((Sexp)(exp.car)).equalp(PhpLiterals.EqualsChar)) exp = ((Compound)exp.cdr);  else return KStream.theEmptyStream;
    // Nothing is bound; a match only selects the Percent-Plus-Equals branch.
    return cframe;
    }else return KStream.theEmptyStream;
  }

  /// <summary>
  /// Resumes a delayed step of the procedure.
  /// </summary>
  /// <param name="label">Identify the step to resume</param>
  /// <param name="state">Values saved for the step</param>
  /// <param name="arg">Result of the previous step</param>
  /// <returns>Flow with the result of the step</returns>
  public override Flowable call(int label, object[] state, Sexp arg)
  {
    // Resumes deferred steps. Labels 0, 1, 4, 5 and 6 continue the "or" chains, label 2 finishes
    // argument binding, and labels 3 and 7 run EvaluateDefinition and RunConditionalForm on each
    // matched frame.
    Flowable result = null;
    switch (label)
    {
    case 0:
    result = CollapseFalseValue(arg, (Environment) state[0], (Globals) state[1]);
    break;
    case 1:
    result = ReduceUnlessFalse(arg, (Environment) state[0], (Globals) state[1]);
    break;
    case 2:
    // For label 2, state holds the remaining arguments, the environment and globals, and arg is
    // the frame from EvaluateExpression.
    result = BindSingleArgument((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
    break;
    case 3:
    // The frame is adjoined to the closure's own environment, not to one from state. The shared
    // InternalFunction.addjoinresult is written and read right away.
    InternalFunction.addjoinresult = ((Environment) this.env).adjoin((Frame) (arg.getHead()));
    result = EvaluateDefinition((Environment) InternalFunction.addjoinresult, (Globals) state[0]);
    break;
    case 4:
    result = CollapseFalseResult(arg, (Environment) state[0], (Globals) state[1]);
    break;
    case 5:
    result = ReduceOnFalseAlternate(arg, (Environment) state[0], (Globals) state[1]);
    break;
    case 6:
    result = ReduceOnFalse(arg, (Environment) state[0], (Globals) state[1]);
    break;
    case 7:
    // Same as label 3, but it runs RunConditionalForm on the adjoined frame.
    InternalFunction.addjoinresult = ((Environment) this.env).adjoin((Frame) (arg.getHead()));
    result = RunConditionalForm((Environment) InternalFunction.addjoinresult, (Globals) state[0]);
    break;
    }
    return result;
  }
}
}
