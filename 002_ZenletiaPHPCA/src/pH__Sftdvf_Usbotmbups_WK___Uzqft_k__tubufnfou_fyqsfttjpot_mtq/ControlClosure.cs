/*
 * Implements four interpreted closures for a PHP code analyzer, chosen by the id given at
 * construction: shift-left handling, operand-type resolution, a left-side expression type query
 * and joining an operator's type. apply matches the argument list into a frame of bindings,
 * adjoins that frame to the captured environment and runs the matching body method. Bodies build
 * calls by looking up symbols in the environment and applying them. Conditional steps are chained
 * through ifinternalfunction and GenericInternalFunction, which call back into ifmethod and call
 * by integer label. Several bodies define variables that later steps and labels read back, so
 * their order matters.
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

#pragma warning disable CS0108, CS1720, CS0162, CS0219, CS1998, CS1717, CS0429

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
/// <summary>
/// The closure's behaviour is fixed by closureid. All per-call data lives in the environment that
/// apply adjoins, not in fields.
/// </summary>
[Serializable]
public class ControlClosure : ClosureAtom
{
/// <summary>
/// Continuation targets for ifinternalfunction. Each conditional is built with a pair of labels
/// (980/979, 978/977, 974/973, 976/975), and the chosen label is evaluated here against the
/// environment the conditional captured. Labels not listed return null.
/// </summary>
public override Flowable ifmethod(int label,Environment env,Globals globals)
{  Flowable result = null;
switch(label)
 {
   // Non-string shift: compares LeftTypeDashed, defined earlier by ShiftLeftBody, with the integer
   // type and branches between 978 and 977.
   case 979: 
   result = env.lookupVariable(
       SymbolCatalog.EqualPredicateSymbol).apply(
       env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).crossCons(
         env.lookupVariable(
            SymbolCatalog.IntegerTypeSymbol).apply(
           (Compound)Compound.nil,
           (Flowable)null,
           globals).crossCons(
         (Flowable)Compound.nil)),
       (Flowable)null,
       globals).flatmap(
       (InternalFunction)
       new ifinternalfunction(978,977,this,env,globals));
     break;
   case 980: 
    result= WarnStringShiftLeft(env,globals);
    break;
   // Builds the plain form, in which the left side is assigned the shift-left of the left and
   // right sides, all wrapped by the arrow token call.
   case 977: 
   result = env.lookupVariable(
       SymbolCatalog.ArrowTokenSymbol).apply(
       env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(
         env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(
           env.lookupVariable(SymbolCatalog.ShiftLeftOperatorSymbol).apply(
             env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(
               env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(
                 (Flowable)Compound.nil)),
             (Flowable)null,
             globals).crossCons(
           (Flowable)Compound.nil))
           ,(Flowable)null,globals).crossCons((Flowable)Compound.nil),
       (Flowable)null,
       globals);
     break;
   // Builds the compound shift-left assignment on the arrowed left side, with the right side
   // forced to the integer type.
   case 978: 
   result = env.lookupVariable(
       SymbolCatalog.PercentShiftLeftAssignSymbol).apply(
       env.lookupVariable(
           SymbolCatalog.ArrowTokenSymbol).apply(
           env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(
             (Flowable)Compound.nil),
           (Flowable)null,
           globals).crossCons(
         env.lookupVariable(SymbolCatalog.ForceTypeSymbol).apply(
           env.lookupVariable(SymbolCatalog.IntegerTypeSymbol).apply(
             (Compound)Compound.nil,
             (Flowable)null,
             globals).crossCons(
           env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(
             (Flowable)Compound.nil)),
           (Flowable)null,
           globals).crossCons(
         (Flowable)Compound.nil)),
       (Flowable)null,
       globals);
     break;
   case 975: 
    result= Globals.TRUE;
    break;
   // Joins AddType into OpType by invoking JointSymbol on the OpType value. Both come from the
   // frame built by MatchOperatorArgs.
   case 976: 
    result= MUtils.the_sexecuting(
        SymbolCatalog.JointSymbol,
        env.lookupVariable(
          SymbolCatalog.OpTypeSymbol)).apply(
            env.lookupVariable(
            SymbolCatalog.AddTypeSymbol).crossCons(
              (Flowable)Compound.nil),
            (Flowable)null,
             globals);
    break;
   // 973 and 974 turn the outcome of IsLiteralOperator into a constant TRUE or FALSE for the
   // second conditional in OperatorBody to branch on. 975 likewise returns TRUE without joining.
   case 973: 
    result= Globals.TRUE;
    break;
   case 974: 
    result= Globals.FALSE;
    break;
 }
return result;}


/// <summary>
/// Matches a one-element argument list and binds its element to TlSymbol. Nil, or a list of two or
/// more elements, gives the empty stream, so apply falls back.
/// </summary>
public Flowable MatchTlArg(Compound exp,Environment env,Globals globals)
 { Frame cframe=PairFrame.nil;
   if ((exp != Compound.nil && exp.cdr==Compound.nil))
     {
	     cframe=cframe.addBinding(
          new Binding(SymbolCatalog.TlSymbol,(Flowable)exp.car));
       return cframe;
     }
   else
      return  KStream.theEmptyStream;
 }


/// <summary>
/// Shift-left handler. It records the types of LeftSide and RightSide, then tests whether either
/// one equals the string type. The left test's result goes to call label 1, which consults
/// RightType only when that result is FALSE, and the combined value picks label 980 or 979.
/// Example: a left int and right string give FALSE from the first test and then TRUE from the
/// second.
/// </summary>
public Flowable ShiftLeftBody(Environment env,Globals globals)
{
    ((Sexp)env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol,env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Flowable)Compound.nil),null,globals))).forceAllSolutions();
    ((Sexp)env.defineVariable(SymbolCatalog.RightTypeSymbol,env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Flowable)Compound.nil),null,globals))).forceAllSolutions();
    // Both type definitions are forced first because the comparisons below read LeftTypeDashed and
    // RightType back from the environment.
    return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(
    env.lookupVariable(
       SymbolCatalog.LeftTypeDashedSymbol).crossCons(
    env.lookupVariable(
    SymbolCatalog.StringOperatorSymbol).apply(
      (Compound)Compound.nil,
      (Flowable)null,
      globals).crossCons(
     (Flowable)Compound.nil)),
     (Flowable)null,
     globals).flatmap(
     (InternalFunction)
      new GenericInternalFunction(this,1,new object[]{env,globals})).flatmap(
     (InternalFunction)
      new ifinternalfunction(980,979,this,env,globals));
}


/// <summary>
/// Label 1 continuation. A symbolic result cannot be branched on, so it throws. FALSE, meaning the
/// left side is not a string, falls through to comparing RightType with the string type via label
/// 0. Any other constant is returned as is, which short-circuits like an or.
/// </summary>
public Flowable CheckRightOperand(Sexp arg,Environment env,Globals globals)
{
  if (arg.symbolicP())
   throw new UnknownErrorException("Condition not reducible to constant");
  if (arg == Globals.FALSE)
   return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(
     env.lookupVariable(SymbolCatalog.RightTypeSymbol).crossCons(
       (Flowable)env.lookupVariable(
         SymbolCatalog.StringOperatorSymbol).apply(
           (Compound)Compound.nil,
           (Flowable)null,
           globals).crossCons(
         (Flowable)Compound.nil)),
     (Flowable)null,
     globals).flatmap(
       (InternalFunction)
         new GenericInternalFunction(this,0,new object[]{env,globals}));
   else
      return arg;
}


/// <summary>
/// Label 0 continuation: rejects a symbolic result and otherwise passes the constant through
/// unchanged.
/// </summary>
public Flowable CheckCondition(Sexp arg,Environment env,Globals globals)
{
  if (arg.symbolicP())
   throw new UnknownErrorException("Condition not reducible to constant");
  if (arg == Globals.FALSE)
   return Globals.FALSE;
   else
      return arg;
}


/// <summary>
/// String-operand path. It first adds a warning statement (unsupported member, bitwise string
/// error, shift-left operator) as a pre-statement of the statement control, forced so it is added
/// now. It then returns the percent-assign of the arrowed left side to the shift-left of the
/// arrowed left and right sides.
/// </summary>
public Flowable WarnStringShiftLeft(Environment env,Globals globals)
{
        MUtils.the_sexecuting(
          SymbolCatalog.AddPreStatsSymbol,
          env.lookupVariable(
            SymbolCatalog.StatementsControlSymbol)).apply(
              env.lookupVariable(SymbolCatalog.PrintWarningSymbol).apply(
                env.lookupVariable(SymbolCatalog.LogmMemberNotSupSymbol).crossCons
                 (((Sexp)PhpLiterals.BitwiseStringError).crossCons
                  (((Sexp)PhpLiterals.ShiftLeftOperator).crossCons((Flowable)Compound.nil))),
                (Flowable)null,
                globals).crossCons((Flowable)Compound.nil),
              (Flowable)null,
              globals).forceAllSolutions();
 return env.lookupVariable(SymbolCatalog.PercentAssignSymbol).apply(
 env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(
 env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Flowable)Compound.nil),
 (Flowable)null,
 globals).crossCons(
 env.lookupVariable(SymbolCatalog.ShiftLeftSymbol).apply(
 env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(
 env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Flowable)Compound.nil),
 (Flowable)null,
 globals).crossCons(
 env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(
 env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Flowable)Compound.nil),
 (Flowable)null,
 globals).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).crossCons(
 (Flowable)Compound.nil)),
 (Flowable)null,
 globals);

}


/// <summary>
/// Closure 2 body: invokes GetExpTypeSymbol on the LeftSide value with an empty argument list
/// through MUtils.the_sexecuting.
/// </summary>
public Flowable LeftExpTypeBody(Environment env,Globals globals)
{
     return MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol,env.lookupVariable(SymbolCatalog.LeftSideSymbol)).apply(
       (Compound)Compound.nil,
       (Flowable)null,
       globals);
}


/// <summary>
/// A one-element argument list whose element has the scope type binds that element to ScoSymbol. A
/// non-scope element, or any other length, yields the empty stream.
/// </summary>
public Flowable MatchScopeArg(Compound exp,Environment env,Globals globals)
 { Frame cframe=PairFrame.nil;
   if ((exp != Compound.nil && exp.cdr==Compound.nil))
     {
	     if (AMHelper.isType(SymbolCatalog.ScopeSymbol,exp.car,env,globals))
	     cframe=cframe.addBinding(
          new Binding(SymbolCatalog.ScoSymbol,(Flowable)exp.car));
       else
	 return KStream.theEmptyStream;
       return cframe;
     }
   else
      return  KStream.theEmptyStream;
 }


/// <summary>
/// Closure 1 body. It computes each operand's type within scope Sco into Op1Type and Op2Type, and
/// their unwrapped forms into TmpOp1Type and TmpOp2Type. Each define is forced before the next
/// because ResolveOp1Type and ResolveOp2Type read Op1Type and Op2Type back. MyType is then set to
/// the integer keyword type, joined into Op1Type, and returned after both operands are updated in
/// the scope.
/// </summary>
public Flowable OperandTypesBody(Environment env,Globals globals)
{
   ((Sexp)env.defineVariable(SymbolCatalog.Op1TypeSymbol,env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons((Flowable)Compound.nil)),null,globals))).forceAllSolutions();
   ((Sexp)env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol,(Flowable)ResolveOp1Type(env,globals))).forceAllSolutions();
   ((Sexp)env.defineVariable(SymbolCatalog.Op2TypeSymbol,env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons((Flowable)Compound.nil)),null,globals))).forceAllSolutions();
   ((Sexp)env.defineVariable(SymbolCatalog.TmpOp2TypeSymbol,(Flowable)ResolveOp2Type(env,globals))).forceAllSolutions();

   // MyType must hold its value before the joint below, which dereferences it.
   env.setVariable(SymbolCatalog.MyTypeSymbol,env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply(
		   (Compound)Compound.nil,
		   (Flowable)null,
		   globals)).forceAllSolutions();

   MUtils.the_sexecuting(
       SymbolCatalog.JointSymbol,
       env.lookupVariable(SymbolCatalog.Op1TypeSymbol)).apply(
         MUtils.the_sexecuting(
           SymbolCatalog.DerefSymbol,
           env.lookupVariable(SymbolCatalog.MyTypeSymbol)).apply(
             (Compound)Compound.nil,
             (Flowable)null,
             globals).crossCons(
         (Flowable)Compound.nil),
       (Flowable)null,
       globals).forceAllSolutions();
  // Updates each operand within Sco with its computed type and the integer keyword type, left
  // first and then right.
  env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(
    env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(
    env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(
    env.lookupVariable(SymbolCatalog.Op1TypeSymbol).crossCons(
    env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply(
       (Compound)Compound.nil,
       (Flowable)null,
       globals).crossCons(
     (Flowable)Compound.nil)))),
      (Flowable)null,
    globals).forceAllSolutions();
  env.lookupVariable(
    SymbolCatalog.UpdateOperSymbol).apply(env.lookupVariable(
    SymbolCatalog.ScoSymbol).crossCons(
    env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(
    env.lookupVariable(SymbolCatalog.Op2TypeSymbol).crossCons(
    env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol).apply(
      (Compound)Compound.nil,
       (Flowable)null,
      globals).crossCons(
     (Flowable)Compound.nil)))),
      (Flowable)null,
     globals).forceAllSolutions();
  return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
}


/// <summary>
/// Unwraps Op2Type. When its first solution is an arrow-functor expression with exactly two
/// operands, the second operand (Y) is returned. Otherwise the whole value is bound to Z and
/// returned. Example: (-&gt; a b) yields b, while (-&gt; a b c) or a plain int yields the value
/// itself.
/// </summary>
public Flowable ResolveOp2Type(Environment env,Globals globals)
{  Flowable cflowable=null;
   Sexp exp=env.lookupVariable(SymbolCatalog.Op2TypeSymbol).getHead();
   Frame cframe=PairFrame.nil;
   if ((cflowable=MatchOp2Arrow(exp,cframe,env,globals)) != KStream.theEmptyStream)
	{    env=env.adjoin((Frame)cflowable.getHead());
	     return env.lookupVariable(SymbolCatalog.YSymbol);
	}
   else
	if ((cflowable=BindOp2Default(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
	{    env=env.adjoin((Frame)cflowable.getHead());
	     return env.lookupVariable(SymbolCatalog.ZSymbol);
	}
    else
        return Globals.FALSE;
}


/// <summary>
/// Fallback match: binds Z to the expression unchanged and returns the frame.
/// </summary>
public Flowable BindOp2Default(Sexp expr,Frame cframe,Environment env,Globals globals)
{
   cframe=cframe.addBinding(new Binding(SymbolCatalog.ZSymbol,(Flowable)expr));
   return cframe;
}


/// <summary>
/// Recognizes an arrow-operator expression and matches its operand list. Any other expression gives
/// the empty stream.
/// </summary>
public Flowable MatchOp2Arrow(Sexp exp,Frame cframe,Environment env,Globals globals)
{
     if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ArrowOperatorSymbol)) != null)
         return BindOp2Arrow(((Compound)exp).cdr,cframe,env,globals);
    else
        return KStream.theEmptyStream;
 }

/// <summary>
/// Binds the two operands to X and Y in order. Any other operand count gives the empty stream.
/// </summary>
public Flowable BindOp2Arrow(Compound exp,Frame cframe,Environment env,Globals globals)
 {
   if (exp.Length() == 2)
     {
	     cframe=cframe.addBinding(
          new Binding(SymbolCatalog.XSymbol,(Flowable)exp.car));
       exp=exp.cdr;
       cframe=cframe.addBinding(
          new Binding(SymbolCatalog.YSymbol,(Flowable)exp.car));
       exp=exp.cdr;
       return cframe;
     }
   else
      return  KStream.theEmptyStream;
 }


/// <summary>
/// Applies the same unwrapping as ResolveOp2Type to Op1Type, and the result feeds TmpOp1Type.
/// </summary>
public Flowable ResolveOp1Type(Environment env,Globals globals)
{  Flowable cflowable=null;
   Sexp exp=env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
   Frame cframe=PairFrame.nil;
   if ((cflowable=MatchOp1Arrow(exp,cframe,env,globals)) != KStream.theEmptyStream)
	{    env=env.adjoin((Frame)cflowable.getHead());
	     return env.lookupVariable(SymbolCatalog.YSymbol);
	}
   else
	if ((cflowable=BindOp1Default(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
	{    env=env.adjoin((Frame)cflowable.getHead());
	     return env.lookupVariable(SymbolCatalog.ZSymbol);
	}
    else
        return Globals.FALSE;
}


public Flowable BindOp1Default(Sexp expr,Frame cframe,Environment env,Globals globals)
{
    cframe=cframe.addBinding(new Binding(SymbolCatalog.ZSymbol,(Flowable)expr));
    return cframe;
}


public Flowable MatchOp1Arrow(Sexp exp,Frame cframe,Environment env,Globals globals)
{
     if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ArrowOperatorSymbol)) != null)
         return BindOp1Arrow(((Compound)exp).cdr,cframe,env,globals);
    else
        return KStream.theEmptyStream;
}

/// <summary>
/// Two-operand match for an Op1Type arrow, binding X and then Y as BindOp2Arrow does.
/// </summary>
public Flowable BindOp1Arrow(Compound exp,Frame cframe,Environment env,Globals globals)
 {
   if (exp.Length() == 2)
     {
	     cframe=cframe.addBinding(
          new Binding(SymbolCatalog.XSymbol,(Flowable)exp.car));
       exp=exp.cdr;
       cframe=cframe.addBinding(
          new Binding(SymbolCatalog.YSymbol,(Flowable)exp.car));
       exp=exp.cdr;
       return cframe;
     }
   else
      return  KStream.theEmptyStream;
}


/// <summary>
/// Closure 0 arguments: exactly four elements bind, in order, Sco, Oper, OpType and AddType. Any
/// other length yields the empty stream.
/// </summary>
public Flowable MatchOperatorArgs(Compound exp,Environment env,Globals globals)
 { Frame cframe=PairFrame.nil;
   if (exp.Length() == 4)
     {
	     cframe=cframe.addBinding(
          new Binding(SymbolCatalog.ScoSymbol,(Flowable)exp.car));
       exp=exp.cdr;
       cframe=cframe.addBinding(
          new Binding(SymbolCatalog.OperSymbol,(Flowable)exp.car));
       exp=exp.cdr;
       cframe=cframe.addBinding(
          new Binding(SymbolCatalog.OpTypeSymbol,(Flowable)exp.car));
       exp=exp.cdr;
       cframe=cframe.addBinding(
          new Binding(SymbolCatalog.AddTypeSymbol,(Flowable)exp.car));
       exp=exp.cdr;

       return cframe;
     }
   else
      return  KStream.theEmptyStream;
 }


/// <summary>
/// Closure 0 body. It tests whether Oper has the literal type, maps the outcome to a constant
/// through labels 974/973, then branches through 976/975 between joining AddType into OpType and
/// returning TRUE.
/// </summary>
public Flowable OperatorBody(Environment env,Globals globals)
{
      return IsLiteralOperator(env,globals).flatmap(
              (InternalFunction)
               new ifinternalfunction(974,973,this,env,globals)).flatmap(
              (InternalFunction)
              new ifinternalfunction(976,975,this,env,globals));
}


/// <summary>
/// Returns TRUE when the first solution of Oper has the literal type and FALSE otherwise. No
/// bindings are kept.
/// </summary>
public Flowable IsLiteralOperator(Environment env,Globals globals)
{  Flowable cflowable=null;
   Sexp exp=env.lookupVariable(SymbolCatalog.OperSymbol).getHead();
   Frame cframe=PairFrame.nil;
   if ((cflowable=MatchLiteralType(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
	     return Globals.TRUE;
     else
        {cflowable = PairFrame.nil;
	 return Globals.FALSE;
        }
}


/// <summary>
/// A type test used as a match: succeeds with the given frame unchanged, or returns the empty
/// stream when expr lacks the literal type.
/// </summary>
public Flowable MatchLiteralType(Sexp expr,Frame cframe,Environment env,Globals globals)
{
    if (!AMHelper.isType(SymbolCatalog.TLiteralSymbol,expr,env,globals))
       return KStream.theEmptyStream;
    else
        return cframe;
}


/// <summary>
/// Entry point for GenericInternalFunction callbacks. state is the {env, globals} array packed when
/// the callback was built, and arg is the value flowing through the stream. Label 1 receives the
/// left string test and label 0 the right one, while other labels return null.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg)
{  Flowable result = null;
switch(label)
 {
   case 0: 
    result= CheckCondition(arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0],(Globals)state[1]);
    break;
   case 1: 
    result= CheckRightOperand(arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0],(Globals)state[1]);
    break;
 }
return result;}


  /// <summary>
  /// Selects the behaviour in apply: 0 joins an operator's type, 1 resolves operand types, 2
  /// queries the left expression type and 3 handles shift-left.
  /// </summary>
  private int closureid=0;
  public ControlClosure(int cid,Environment env,Globals globals):base(env)
  { closureid = cid; }
  /// <summary>
  /// Each case matches args and, on success, runs the body in the captured environment extended
  /// with the match frame. A closureid outside 0 to 3 leaves both locals null, so null is returned.
  /// </summary>
  public override Flowable apply(Compound args,Flowable exp,Globals globals) 
  {    Flowable cflowable = null, cflow = null; 
switch(closureid)
 {
   case 3:
     cflowable=MatchTlArg(args,env,globals);
     if (cflowable != KStream.theEmptyStream)
        cflow=ShiftLeftBody(env.adjoin((Frame)cflowable.getHead()),globals);

 break;
   case 2: 
    // Closure 2 takes no arguments: only nil matches, with an empty frame.
    if (args == Compound.nil)
      {
	cflowable = PairFrame.nil;
        cflow = LeftExpTypeBody(env.adjoin((Frame)cflowable.getHead()),globals);
      }
    else
         cflowable=KStream.theEmptyStream;

 break;
   case 1: 
     cflowable=MatchScopeArg(args,env,globals);
     if (cflowable != KStream.theEmptyStream)
        cflow=OperandTypesBody(env.adjoin((Frame)cflowable.getHead()),globals);

 break;
   case 0: 
     cflowable=MatchOperatorArgs(args,env,globals);
     if (cflowable != KStream.theEmptyStream)
        cflow=OperatorBody(env.adjoin((Frame)cflowable.getHead()),globals);

 break;
 }
    // Failed match: under the CallX operator the result is the empty stream, meaning no solution.
    // When exp is a symbol it is returned as the result, and anything else throws
    // OutOfTheLanguageException.
    if(cflowable==KStream.theEmptyStream)
       if (exp==SymbolCatalog.CallXOperatorSymbol)
         cflow=KStream.theEmptyStream;
       else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
             cflow=exp; 
          else throw new OutOfTheLanguageException(exp);
    return cflow;
  }
 }
}
