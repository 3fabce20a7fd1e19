/*
 * Builds the runtime type for a pre-decrement expression: a one-element argument list binds its
 * element as the expression, and running the body fills the instance environment with state slots
 * and closures. ReferenceStateClosure and ReferenceOperationClosure each hold several methods,
 * picked by a numeric id given at construction. Their apply checks the arguments for that id,
 * adjoins the bound frame to the captured environment and runs the body. The expression's type is
 * computed lazily through GetExpType and CalcType, and ToType converts it for a scope and reports
 * the result through UpdateOper. execbody must define state before operations, because
 * DefineOperations calls MySelf.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq{ 
/// <summary>
/// Type constructor keyed by PreDecrementSymbol; a new instance registers itself in the environment
/// it is given, under VjStatementExpressionSymbol.
/// </summary>
[System.Serializable]
public class ReferenceOperators : TypeConstructor {
  
  /// <summary>
  /// Besides storing the environment and globals, the constructor defines
  /// VjStatementExpressionSymbol in e as this instance, so building it changes that environment.
  /// </summary>
  public ReferenceOperators(Environment e, Globals g) : base(SymbolCatalog.PreDecrementSymbol) {
env = e;
globals = g;
type = SymbolCatalog.VjStatementExpressionSymbol;
e.defineVariable(SymbolCatalog.VjStatementExpressionSymbol, ((Flowable)(this)));
}
  /// <summary>
  /// Accepts exactly one argument and binds it to ExpressionSymbol; the empty list or two or more
  /// arguments give the empty stream, which callers treat as no match.
  /// </summary>
  public override Flowable match(Compound exp, Environment env, Globals globals) {
Frame z_frame = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil){z_frame = z_frame.addBinding(new Binding(SymbolCatalog.ExpressionSymbol, exp.car));
return z_frame;}
else return KStream.theEmptyStream;}
/// <summary>
/// Defines functor in env as a fresh instance; the constructor also registers that instance under
/// VjStatementExpressionSymbol in the same env.
/// </summary>
public static Flowable Define(SymbolAtom functor, Environment env, Globals globals) {
return env.defineVariable(functor, new ReferenceOperators(env,globals));}
/// <summary>
/// The order matters: DefineOperations looks up MySelf, which only DefineSelfState defines.
/// CalcType and Trans come last and use operation closure ids 2 and 3.
/// </summary>
public override void execbody(Environment env, Globals globals) {
DefineTypeState( env,  globals).forceAllSolutions();
DefineSelfState( env,  globals).forceAllSolutions();
DefineOperations( env,  globals).forceAllSolutions();
env.defineVariable(SymbolCatalog.CalcTypeSymbol, ((Flowable)(new ReferenceOperationClosure(2, env,  globals))));
env.defineVariable(SymbolCatalog.TransSymbol, ((Flowable)(new ReferenceOperationClosure(3, env,  globals))));
}
/// <summary>
/// Type starts as nil, and GetExpType (state closure 0) fills it on first use.
/// </summary>
public Flowable DefineTypeState(Environment env, Globals globals) {
((Sexp)(env.defineVariable(SymbolCatalog.TypeSymbol, ((Flowable)(Compound.nil))))).forceAllSolutions();
return (env.defineVariable(SymbolCatalog.GetExpTypeSymbol, ((Flowable)(new ReferenceStateClosure(0, env,  globals)))));}
/// <summary>
/// TSelf and MyType start as nil; MySelf (closure 1) sets TSelf, and Clone (closure 2) reads it
/// back.
/// </summary>
public Flowable DefineSelfState(Environment env, Globals globals) {
((Sexp)(env.defineVariable(SymbolCatalog.TSelfSymbol, ((Flowable)(Compound.nil))))).forceAllSolutions();
((Sexp)(env.defineVariable(SymbolCatalog.MySelfSymbol, ((Flowable)(new ReferenceStateClosure(1, env,  globals)))))).forceAllSolutions();
((Sexp)(env.defineVariable(SymbolCatalog.MyTypeSymbol, ((Flowable)(Compound.nil))))).forceAllSolutions();
return (env.defineVariable(SymbolCatalog.CloneSymbol, ((Flowable)(new ReferenceStateClosure(2, env,  globals)))));}
public Flowable DefineOperations(Environment env, Globals globals) {
// Calls MySelf with the one-element list (Self), so TSelf holds the current Self before any Clone
// call.
env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(((Compound)(((Compound)(env.lookupVariable(SymbolCatalog.SelfSymbol)).crossCons(((Flowable)(Compound.nil))))) ),((Flowable)(null)),  globals).forceAllSolutions();
((Sexp)(env.defineVariable(SymbolCatalog.ToStringSymbol, ((Flowable)(new ReferenceStateClosure(3, env,  globals)))))).forceAllSolutions();
((Sexp)(env.defineVariable(SymbolCatalog.UpdateOperSymbol, ((Flowable)(new ReferenceOperationClosure(0, env,  globals)))))).forceAllSolutions();
// UpdateOper and ToType are operation closures 0 and 1; ToType calls UpdateOper, so both live in
// the same environment.
return (env.defineVariable(SymbolCatalog.ToTypeSymbol, ((Flowable)(new ReferenceOperationClosure(1, env,  globals)))));
}
}

/// <summary>
/// Closure over the instance environment whose apply dispatches on closureid: 0 GetExpType, 1
/// MySelf, 2 Clone, 3 ToString.
/// </summary>
[System.Serializable]
public class ReferenceStateClosure : ClosureAtom {
  private int closureid = 0;
  public ReferenceStateClosure(int cid, Environment env, Globals globals) : base(env) { closureid=cid; }
  /// <summary>
  /// Branch bodies for GetExpTypeBody: the predicate's result selects label 998 or 997. 998
  /// computes the type through CalcType with no arguments and stores it in Type; 997 returns the
  /// stored Type.
  /// </summary>
  public override Flowable ifmethod(int label, Environment env, Globals globals){
  Flowable result = null;
  switch(label){
  case 998: result = env.setVariable(SymbolCatalog.TypeSymbol, env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil, null,  globals) ); break;
  case 997: result = env.lookupVariable(SymbolCatalog.TypeSymbol); break;
  }
  return result;}
  /// <summary>
  /// Ids 0, 2 and 3 accept only the empty argument list; id 1 needs exactly one argument. A match
  /// adjoins the frame, which is empty for the no-argument ids, to the captured env before the body
  /// runs.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals){
Flowable result = null; Flowable solutions = null;
switch(closureid){
case 3: if (args == Compound.nil){Frame z_frame = PairFrame.nil;solutions = z_frame;
result = ToStringBody(env.adjoin((Frame)solutions.getHead()),globals);}
else solutions = KStream.theEmptyStream;
break;
case 2: if (args == Compound.nil){Frame z_frame = PairFrame.nil;solutions = z_frame;
result = CloneBody(env.adjoin((Frame)solutions.getHead()),globals);}
else solutions = KStream.theEmptyStream;
break;
case 1: solutions = MatchMySelfArgs(args, env, globals);
if (solutions != KStream.theEmptyStream)result = MySelfBody(env.adjoin((Frame)solutions.getHead()),globals);
break;
case 0: if (args == Compound.nil){Frame z_frame = PairFrame.nil;solutions = z_frame;
result = GetExpTypeBody(env.adjoin((Frame)solutions.getHead()),globals);}
else solutions = KStream.theEmptyStream;
break;
}
// On a failed match the result depends on exp: CallXOperatorSymbol gives the empty stream, any
// other symbol is returned as is, and anything else throws OutOfTheLanguageException.
if (solutions == KStream.theEmptyStream)
if (exp == SymbolCatalog.CallXOperatorSymbol) result = KStream.theEmptyStream;
else if (exp is SymbolAtom) result=exp;
else throw new OutOfTheLanguageException(exp);
return result;
}
/// <summary>
/// Applies NullPredicate to (Type) and flatmaps with labels 998/997, so Type is computed once and
/// then reused while it stays non-null.
/// </summary>
public Flowable GetExpTypeBody(Environment env, Globals globals) {return ((Flowable)(env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.TypeSymbol)).crossCons(((Flowable)(Compound.nil))) ),((Flowable)(null)),  globals).flatmap(((InternalFunction)(new ifinternalfunction(998, 997, this, env,globals))))) );}
public Flowable MatchMySelfArgs(Compound exp, Environment env, Globals globals) {
Frame z_frame = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil){z_frame = z_frame.addBinding(new Binding(SymbolCatalog.MeSymbol, exp.car));
return z_frame;}
else return KStream.theEmptyStream;}
/// <summary>
/// Stores the bound Me argument in TSelf; the value setVariable returns becomes the result.
/// </summary>
public Flowable MySelfBody(Environment env, Globals globals) {return ((Flowable)(env.setVariable(SymbolCatalog.TSelfSymbol, env.lookupVariable(SymbolCatalog.MeSymbol))) );}
public Flowable CloneBody(Environment env, Globals globals) {return ((Flowable)(env.lookupVariable(SymbolCatalog.TSelfSymbol)) );}
/// <summary>
/// Calls StringAppend on three items: SubtractSeparator, the ToString* rendering of Expression,
/// then SpaceSeparator, so the operator text comes before the operand text.
/// </summary>
public Flowable ToStringBody(Environment env, Globals globals) {return ((Flowable)(env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(((Compound)(((Sexp)(PhpLiterals.SubtractSeparator)).crossCons(((Flowable)(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.ExpressionSymbol)).crossCons(((Flowable)(Compound.nil))) ),((Flowable)(null)),  globals).crossCons(((Flowable)(((Compound)(((Sexp)(PhpLiterals.SpaceSeparator)).crossCons(((Flowable)(Compound.nil))) )) )))))) )),((Flowable)(null)),  globals)) );}
}

/// <summary>
/// Closure over the instance environment with four operations picked by closureid: 0 UpdateOper, 1
/// ToType, 2 CalcType, 3 Trans.
/// </summary>
[System.Serializable]
public class ReferenceOperationClosure : ClosureAtom {
  private int closureid = 0;
  public ReferenceOperationClosure(int cid, Environment env, Globals globals) : base(env) { closureid=cid; }
  public override Flowable ifmethod(int label, Environment env, Globals globals){
  Flowable result = null;
  switch(label){
  // 1002 applies the Joint entry reached through OpType, via MUtils.the_sexecuting, to the list
  // (AddType). Labels 1001 and 999 give TRUE, and 1000 gives FALSE.
  case 1002: result = MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol)).apply(((Compound)(env.lookupVariable(SymbolCatalog.AddTypeSymbol)).crossCons(((Flowable)(Compound.nil))) ), ((Flowable)(null)), globals); break;
  case 1001: result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; break;
  case 1000: result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; break;
  case 999: result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; break;
  }
  return result;}
  /// <summary>
  /// Argument rules: id 0 needs exactly three, id 1 needs one value of type Scope, id 2 needs none,
  /// and id 3 needs exactly one. Failed matches fall to the same exp-based handling as in
  /// ReferenceStateClosure.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp, Globals globals){
Flowable result = null; Flowable solutions = null;
switch(closureid){
case 3: solutions = MatchTransArgs(args, env, globals);
if (solutions != KStream.theEmptyStream)result = TransBody(env.adjoin((Frame)solutions.getHead()),globals);
break;
case 2: if (args == Compound.nil){Frame z_frame = PairFrame.nil;solutions = z_frame;
result = CalcTypeBody(env.adjoin((Frame)solutions.getHead()),globals);}
else solutions = KStream.theEmptyStream;
break;
case 1: solutions = MatchToTypeArgs(args, env, globals);
if (solutions != KStream.theEmptyStream)result = ToTypeBody(env.adjoin((Frame)solutions.getHead()),globals);
break;
case 0: solutions = MatchUpdateArgs(args, env, globals);
if (solutions != KStream.theEmptyStream)result = UpdateBody(env.adjoin((Frame)solutions.getHead()),globals);
break;
}
if (solutions == KStream.theEmptyStream)
if (exp == SymbolCatalog.CallXOperatorSymbol) result = KStream.theEmptyStream;
else if (exp is SymbolAtom) result=exp;
else throw new OutOfTheLanguageException(exp);
return result;
}
public Flowable MatchTransArgs(Compound exp, Environment env, Globals globals) {
Frame z_frame = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil){z_frame = z_frame.addBinding(new Binding(SymbolCatalog.TlSymbol, exp.car));
return z_frame;}
else return KStream.theEmptyStream;}
/// <summary>
/// Applies IncDecOp to (Self); the Tl binding made by MatchTransArgs is not read here.
/// </summary>
public Flowable TransBody(Environment env, Globals globals) {return ((Flowable)(env.lookupVariable(SymbolCatalog.IncDecOpSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.SelfSymbol)).crossCons(((Flowable)(Compound.nil))) ),((Flowable)(null)),  globals)) );}
/// <summary>
/// Gets GetExpType for the Expression value through MUtils.the_sexecuting and applies it with no
/// arguments; GetExpTypeBody calls this through label 998.
/// </summary>
public Flowable CalcTypeBody(Environment env, Globals globals) {return ((Flowable)(MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol, env.lookupVariable(SymbolCatalog.ExpressionSymbol)).apply(Compound.nil, ((Flowable)(null)),  globals)) );}
public Flowable MatchToTypeArgs(Compound exp, Environment env, Globals globals) {
Frame z_frame = PairFrame.nil;
// A single argument is accepted only if AMHelper.isType reports it as ScopeSymbol; otherwise the
// empty stream makes apply use the failed-match path.
if (exp != Compound.nil && exp.cdr == Compound.nil){if (AMHelper.isType(SymbolCatalog.ScopeSymbol,exp.car,env, globals)) z_frame = z_frame.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car)); else return KStream.theEmptyStream;
return z_frame;}
else return KStream.theEmptyStream;}
/// <summary>
/// Steps in order: Op1Type = ToType*(Expression, Sco); TmpOp1Type = ResolveOpType of that; MyType =
/// TmpOp1Type; then UpdateOper is called with (Sco, Op1Type, TmpOp1Type), and MyType is returned.
/// </summary>
public Flowable ToTypeBody(Environment env, Globals globals) {
((Sexp)(env.defineVariable(SymbolCatalog.Op1TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.ExpressionSymbol)).crossCons(((Flowable)(((Compound)(env.lookupVariable(SymbolCatalog.ScoSymbol)).crossCons(((Flowable)(Compound.nil))) )) ))) ,((Flowable)(null)),  globals)))).forceAllSolutions();
((Sexp)(env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, ResolveOpType( env,  globals)))).forceAllSolutions();
(env.setVariable(SymbolCatalog.MyTypeSymbol, ((Flowable)(env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol))))).forceAllSolutions();
((Sexp)(Compound.nil)).forceAllSolutions();
// The three-element list matches MatchUpdateArgs, which binds Sco, OpType and AddType in that
// order.
env.lookupVariable(SymbolCatalog.UpdateOperSymbol).apply(((Compound)(env.lookupVariable(SymbolCatalog.ScoSymbol)).crossCons(((Flowable)(env.lookupVariable(SymbolCatalog.Op1TypeSymbol)).crossCons(((Flowable)(env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol)).crossCons(((Flowable)(Compound.nil))) )))) ),((Flowable)(null)),  globals).forceAllSolutions();
return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
}
/// <summary>
/// Picks the result type from Op1Type's head. For an arrow-functor form with exactly two operands
/// it returns the second one, Y. For example, an arrow form over int and float gives float. Any
/// other value goes through MatchAnyPattern and comes back unchanged.
/// </summary>
public Flowable ResolveOpType(Environment env, Globals globals) {Sexp z_map = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
Flowable z_solutions = null;
Frame z_frame = PairFrame.nil;
if ((z_solutions = MatchArrowPattern(z_map,z_frame,env,globals)) != KStream.theEmptyStream){
env = env.adjoin((Frame)z_solutions.getHead());
return env.lookupVariable(SymbolCatalog.YSymbol);}
else if ((z_solutions = MatchAnyPattern(z_map,PairFrame.nil,env,globals)) != KStream.theEmptyStream){
env = env.adjoin((Frame)z_solutions.getHead());
return env.lookupVariable(SymbolCatalog.ZSymbol);}
else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;}
public Flowable MatchAnyPattern(Sexp expr, Frame cframe, Environment env, Globals globals) {
cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, expr));
return cframe;}
/// <summary>
/// WfeHelper.wfeFunctorCheckExpression returns null when the functor is not the arrow symbol, and
/// then the match fails; otherwise its operands go to MatchArrowOperands.
/// </summary>
public Flowable MatchArrowPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(SymbolCatalog.ArrowOperatorSymbol)))) != null) return MatchArrowOperands(((Compound)(exp)).cdr, cframe, env, globals);
else return KStream.theEmptyStream;}
/// <summary>
/// Exactly two operands are needed, bound as X and Y; any other count fails and lets ResolveOpType
/// fall back to MatchAnyPattern.
/// </summary>
public Flowable MatchArrowOperands(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp.Length()==2){cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(SymbolCatalog.YSymbol, exp.car));
exp = exp.cdr;
return cframe;}
else return KStream.theEmptyStream;}
/// <summary>
/// Two chained flatmaps. The literal test picks label 1000 (FALSE) or 999 (TRUE), and that value
/// then picks 1002 (the Joint call) or 1001 (TRUE). So the join runs for only one outcome of the
/// literal test.
/// </summary>
public Flowable UpdateBody(Environment env, Globals globals) {return ((Flowable)(IsLiteralExpression(env,  globals).flatmap(((InternalFunction)(new ifinternalfunction(1000, 999, this, env,globals)))).flatmap(((InternalFunction)(new ifinternalfunction(1002, 1001, this, env,globals)))))) ;}
/// <summary>
/// Tests Expression's head with MatchLiteral and gives TRUE only if AMHelper.isType classes it as
/// TLiteralSymbol.
/// </summary>
public Flowable IsLiteralExpression(Environment env, Globals globals) {Sexp z_map = env.lookupVariable(SymbolCatalog.ExpressionSymbol).getHead();
Flowable z_solutions = null;
if ((z_solutions = MatchLiteral(z_map,PairFrame.nil,env,globals)) != KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;}
public Flowable MatchLiteral(Sexp expr, Frame cframe, Environment env, Globals globals) {
if(!(AMHelper.isType(SymbolCatalog.TLiteralSymbol,expr,env, globals)))
return KStream.theEmptyStream;
else return cframe;}
/// <summary>
/// Exactly three arguments are bound positionally as Sco, OpType and AddType; any other length,
/// including none, gives the empty stream.
/// </summary>
public Flowable MatchUpdateArgs(Compound exp, Environment env, Globals globals) {
Frame z_frame = PairFrame.nil;
if (exp.Length()==3){z_frame = z_frame.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car));
exp = exp.cdr;
z_frame = z_frame.addBinding(new Binding(SymbolCatalog.OpTypeSymbol, exp.car));
exp = exp.cdr;
z_frame = z_frame.addBinding(new Binding(SymbolCatalog.AddTypeSymbol, exp.car));
exp = exp.cdr;
return z_frame;}
else{return KStream.theEmptyStream;}
}
}
}
