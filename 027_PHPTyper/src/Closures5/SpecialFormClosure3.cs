/*
 * Implements six typer special forms in one closure type, with an integer id choosing how the
 * argument list is matched and which body runs. Each form first matches its arguments against a
 * fixed shape, which yields either a Frame of bindings or KStream.theEmptyStream. On a match, it
 * evaluates its body in the closure environment extended with that frame. Conditional steps are
 * split into numbered ifmethod cases and call labels, which ifinternalfunction and
 * GenericInternalFunction objects dispatch back into this same instance. Bodies pass results to
 * each other through environment variables such as ClassResult, ClassDef, ModuleId and
 * ModuleFrame, so the order of the forced steps matters.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures5
{
/// <summary>
/// Ids 4 and 5 are created by EvaluateDefinitionBody itself and stored as LeftSymbol and
/// RightSymbol, so the definition form installs two further instances over its own environment.
/// </summary>
[System.Serializable]
public class SpecialFormClosure3 : ClosureAtom
{
/// <summary>
/// Selects which of the six forms apply handles; it is set once, by the constructor.
/// </summary>
private int closureid = 0;
/// <summary>
/// The environment goes to the base class, and apply and call layer matched frames on top of it.
/// </summary>
public SpecialFormClosure3(int cid,Environment env,Globals globals) : base (env){
closureid = cid;}
/// <summary>
/// The forms return different things: 0 and 1 return the result of an AddBinding-style chain or
/// ClassResult, 2 returns RestType, 3 returns the outcome of its Defs test, and 4 and 5 return one
/// operand of an EPair form.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals)
{
Flowable result = null;
Flowable literalres = null;
object[] state;
// Example for case 4: args holding the single form (EPair a b) make ParseSingleClause bind XSymbol
// to a and YSymbol to b, and LookupFirstBinding then returns a. Case 5 matches the same shape and
// returns b.
switch (closureid)
{
case 5:
literalres = ParseSingleBody(args,env,globals);
if(literalres != KStream.theEmptyStream)
{
// Without CallXOperator, only the head of the match stream is used; it is cast back to a Frame and
// adjoined to the closure's env.
if(exp != TyperSymbols.CallXOperator) result = LookupSecondBinding(env.adjoin((Frame)((object)literalres.getHead())),globals);
else
{
Flowable expr = literalres;
state = new object[1];
state[0] = globals;
// Under CallXOperator, every frame in the match stream is passed to call label 8, which carries
// globals as its only state.
result = expr.flatmap(new GenericInternalFunction(this,8,state));}
}
break;
case 4:
literalres = ParseSingleClause(args,env,globals);
if(literalres != KStream.theEmptyStream)
{
if(exp != TyperSymbols.CallXOperator) result = LookupFirstBinding(env.adjoin((Frame)((object)literalres.getHead())),globals);
else
{
Flowable expr0 = literalres;
state = new object[1];
state[0] = globals;
result = expr0.flatmap(new GenericInternalFunction(this,7,state));}
}
break;
case 3:
literalres = ParseTypedBinding(args,env,globals);
// Forms 3, 2 and 1 have no CallXOperator branch and always evaluate with the head frame.
if(literalres != KStream.theEmptyStream) result = EvaluateDefinitionBody(env.adjoin((Frame)((object)literalres.getHead())),globals);
break;
case 2:
literalres = ParseUnaryBinding(args,env,globals);
if(literalres != KStream.theEmptyStream) result = EvaluateUnaryForm(env.adjoin((Frame)((object)literalres.getHead())),globals);
break;
case 1:
literalres = ParseFourBindings(args,env,globals);
if(literalres != KStream.theEmptyStream) result = EvaluateQuadBody(env.adjoin((Frame)((object)literalres.getHead())),globals);
break;
// Form 0 cannot fail to match, because ParseSegmentForm always returns a frame.
case 0:
literalres = ParseSegmentForm(args,env,globals);
if(literalres != KStream.theEmptyStream)
{
if(exp != TyperSymbols.CallXOperator) result = EvaluateSegmentBody(env.adjoin((Frame)((object)literalres.getHead())),globals);
else
{
Flowable expr1 = literalres;
state = new object[1];
state[0] = globals;
result = expr1.flatmap(new GenericInternalFunction(this,2,state));}
}
break;
} 
// Only failed matches reach here. Under CallXOperator the answer is an empty stream, a symbol exp
// is returned unchanged, and any other exp raises OutOfTheLanguageException.
if(literalres == KStream.theEmptyStream)
if(exp == TyperSymbols.CallXOperator) result = KStream.theEmptyStream; else 
if(exp is SymbolAtom) result = exp;
else throw new OutOfTheLanguageException(exp);
return result;
}
/// <summary>
/// Continuation entry for GenericInternalFunction: label picks the step, state holds what the step
/// captured when it was built, and arg is the value flowing through the stream.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg)
{
Flowable result = null;
switch (label)
{
case 0:
// Labels 0 and 1 resume a two-part match. state holds the still-unmatched operands, the env and
// globals, and arg is the frame built so far by ParseArgsHead or ParseHeadArg.
result = ParseArgsPair((Compound)state[0],(Frame)((object)arg),(Environment)state[1],(Globals)state[2]);
break;
case 1:
result = ParseTailArgs((Compound)state[0],(Frame)((object)arg),(Environment)state[1],(Globals)state[2]);
break;
case 2:
{
// Labels 2, 7 and 8 run a form's body once per matched frame. The extended environment passes
// through the static InternalFunction.addjoinresult, one slot shared by every instance, and is
// read back on the next line.
InternalFunction.addjoinresult = env.adjoin((Frame)((object)arg.getHead()));
result = EvaluateSegmentBody(InternalFunction.addjoinresult,(Globals)state[0]);}
break;
case 3:
// Labels 3 to 6 receive the result of an EqualP test and reduce it to a constant; state holds the
// env and globals captured by the caller.
result = ReduceFalseConstant(arg,(Environment)state[0],(Globals)state[1]);
break;
case 4:
result = ReduceOrCondition(arg,(Environment)state[0],(Globals)state[1]);
break;
case 5:
result = ReduceAndCondition(arg,(Environment)state[0],(Globals)state[1]);
break;
case 6:
result = ReduceFalseBranch(arg,(Environment)state[0],(Globals)state[1]);
break;
case 7:
{
InternalFunction.addjoinresult = env.adjoin((Frame)((object)arg.getHead()));
result = LookupFirstBinding(InternalFunction.addjoinresult,(Globals)state[0]);}
break;
case 8:
{
InternalFunction.addjoinresult = env.adjoin((Frame)((object)arg.getHead()));
result = LookupSecondBinding(InternalFunction.addjoinresult,(Globals)state[0]);}
break;
} 
return result;
}
/// <summary>
/// Branch bodies for the conditionals. Each ifinternalfunction is built with two labels from this
/// switch, one per outcome, and adjacent labels form such pairs, for example 75 and 76 for
/// EvaluateDefinitionBody or 47 and 48 for EvaluateCondForms.
/// </summary>
public override Flowable ifmethod(int label,Environment env,Globals globals)
{
Flowable result = null;
switch (label)
{
// Pairs whose cases return only Globals.TRUE or Globals.FALSE turn a test into a constant for the
// next ifinternalfunction in the chain. The other pairs do real work in one branch and yield TRUE
// in the other.
case 75:
result = Globals.TRUE;
break;
case 76:
result = CollectMatchResults(env,globals);
break;
case 73:
result = Globals.TRUE;
break;
case 74:
result = Globals.FALSE;
break;
case 71:
result = Globals.TRUE;
break;
case 72:
result = ForceJoinedResults(env,globals);
break;
case 69:
// Reached from EvaluateUnaryForm's RefInDynamicP test on TSymbol: it applies T's InitialSymbol
// member to no arguments. Case 70 additionally passes that value through ToRef.
result = MUtils.the_sexecuting(TyperSymbols.InitialSymbol,env.lookupVariable(TyperSymbols.TSymbol)).apply((Compound)Compound.nil,null,globals);
break;
case 70:
result = MUtils.the_sexecuting(TyperSymbols.ToRef,MUtils.the_sexecuting(TyperSymbols.InitialSymbol,env.lookupVariable(TyperSymbols.TSymbol)).apply((Compound)Compound.nil,null,globals)).apply((Compound)Compound.nil,null,globals);
break;
case 67:
result = EvaluateCondForms(env,globals);
break;
case 68:
// From EvaluateQuadBody: branches on whether NamePropDef is null, between 66 (EvaluateCondBranch)
// and 65.
result = env.lookupVariable(TyperSymbols.NullP).apply(env.lookupVariable(TyperSymbols.NamePropDef).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(66,65,this,env,globals));
break;
case 65:
// Tests ClassType against 3. Call label 4 (ReduceOrCondition) falls back to the ClassType-2 test
// when this one is FALSE. Example: ClassType 2 makes this test FALSE, so the second test's value
// picks between 58 and 57.
Flowable tested = env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.ClassType).crossCons(((Sexp)AtomConstants.Three).crossCons(Compound.nil)),null,globals);
SpecialFormClosure3 closure = this;
int closureLabel = 4;
object[] closureState = new object[2];
closureState[0] = env;
closureState[1] = globals;
result = tested.flatmap(new GenericInternalFunction(closure,closureLabel,closureState)).flatmap(new ifinternalfunction(58,57,this,env,globals));
break;
case 66:
result = EvaluateCondBranch(env,globals);
break;
case 63:
result = Globals.TRUE;
break;
case 64:
// Adds to DestScope a LeftArrow pair keyed by AmpId of ModuleSymbol. Its value is a ClassKeyword
// form of that key and SourceScope's LocalSymbol, passed through env.setVariable(ClassResult, …),
// which updates ClassResult as a side effect. Cases 60, 58 and 56 follow the same pattern.
result = MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.DestScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(env.setVariable(TyperSymbols.ClassResult,env.lookupVariable(TyperSymbols.ClassKeyword).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.LocalSymbol,env.lookupVariable(TyperSymbols.SourceScope)).crossCons(Compound.nil)),null,globals)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
break;
case 61:
result = Globals.TRUE;
break;
case 62:
result = Globals.FALSE;
break;
case 59:
result = Globals.TRUE;
break;
case 60:
result = MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.DestScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(env.setVariable(TyperSymbols.ClassResult,env.lookupVariable(TyperSymbols.ClassKeyword).apply(env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.LocalSymbol,env.lookupVariable(TyperSymbols.SourceScope)).crossCons(Compound.nil)),null,globals)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
break;
case 57:
// Runs the ClassType-2 test, turns it into a constant through 54 and 53, then picks 56 or 55.
// Taken together, the two steps send only a ClassType other than 2 to case 56.
result = env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.ClassType).crossCons(((Sexp)AtomConstants.Two).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(54,53,this,env,globals)).flatmap(new ifinternalfunction(56,55,this,env,globals));
break;
case 58:
// Like case 60, but the ClassKeyword form gets one more operand: AmpId applied to NamePropDef.
result = MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.DestScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(env.setVariable(TyperSymbols.ClassResult,env.lookupVariable(TyperSymbols.ClassKeyword).apply(env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.LocalSymbol,env.lookupVariable(TyperSymbols.SourceScope)).crossCons(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.NamePropDef).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
break;
case 55:
result = Globals.TRUE;
break;
case 56:
result = MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.DestScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(env.setVariable(TyperSymbols.ClassResult,env.lookupVariable(TyperSymbols.ClassKeyword).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(MUtils.the_sexecuting(TyperSymbols.LocalSymbol,env.lookupVariable(TyperSymbols.SourceScope)).crossCons(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.NamePropDef).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))),null,globals)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
break;
case 53:
result = Globals.TRUE;
break;
case 54:
result = Globals.FALSE;
break;
case 51:
result = Globals.TRUE;
break;
case 52:
// Gives ClassDef a default property of AmpId of NamePropDef; EvaluateCondForms reaches this only
// when NamePropDef is not null.
result = MUtils.the_sexecuting(TyperSymbols.SetDefaultProp,env.lookupVariable(TyperSymbols.ClassDef)).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.NamePropDef).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
break;
case 49:
result = Globals.TRUE;
break;
case 50:
result = Globals.FALSE;
break;
case 47:
// Looks up AmpId of ModuleSymbol in DestScope through BoundTo and stores the result as ClassDef.
// Case 48 uses AmpType instead, the same split ClassifyForm makes for ClassType 2.
result = env.setVariable(TyperSymbols.ClassDef,MUtils.the_sexecuting(TyperSymbols.BoundTo,env.lookupVariable(TyperSymbols.DestScope)).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals));
break;
case 48:
result = env.setVariable(TyperSymbols.ClassDef,MUtils.the_sexecuting(TyperSymbols.BoundTo,env.lookupVariable(TyperSymbols.DestScope)).apply(env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals));
break;
} 
return result;
}
/// <summary>
/// Form 3 matcher: exactly two arguments, the first satisfying isType Tid and bound to VarSymbol,
/// the second bound to Defs. Example: (v d) gives VarSymbol=v, Defs=d; one or three arguments, or a
/// first argument that is not a Tid, give the empty stream.
/// </summary>
public Flowable ParseTypedBinding(Compound exp,Environment env,Globals globals)
{
Frame frame  = PairFrame.nil;
if(exp.Length() == 2)
{
if(AMHelper.isType(TyperSymbols.Tid,exp.car,env,globals)) frame  = frame.addBinding(new Binding(TyperSymbols.VarSymbol,exp.car)); else return KStream.theEmptyStream;
exp  = exp.cdr;
frame  = frame.addBinding(new Binding(TyperSymbols.Defs,exp.car));
exp  = exp.cdr;
return frame;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Each define is forced immediately and its result discarded, so only its effect on env counts.
/// NameSymbol becomes VarSymbol's ValSymbol, ModuleId and ModuleFrame start as nil, and LeftSymbol
/// and RightSymbol become forms 4 and 5 over this env.
/// </summary>
public Flowable EvaluateDefinitionBody(Environment env,Globals globals)
{
((Sexp)env.defineVariable(TyperSymbols.NameSymbol,MUtils.the_sexecuting(TyperSymbols.ValSymbol,env.lookupVariable(TyperSymbols.VarSymbol)))).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.ModuleId,Compound.nil)).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.ModuleFrame,Compound.nil)).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.LeftSymbol,new SpecialFormClosure3(4,env,globals))).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.RightSymbol,new SpecialFormClosure3(5,env,globals))).forceAllSolutions();
// Only a non-null Defs reaches CollectMatchResults: the 74/73 step turns the null test into a
// constant, and the 76/75 step then picks between CollectMatchResults and TRUE, so a null Defs
// ends in Globals.TRUE.
return env.lookupVariable(TyperSymbols.NullP).apply(env.lookupVariable(TyperSymbols.Defs).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(74,73,this,env,globals)).flatmap(new ifinternalfunction(76,75,this,env,globals));
}
/// <summary>
/// ModuleId is derived from Defs in four steps. LeftSymbol (form 4) takes the first operand of
/// Defs' EPair, TyperUtils.GetLeftSide is applied to it, the result is evaluated in
/// ExtSymboltableEnvStar, and AmpId is applied to that.
/// </summary>
public Flowable CollectMatchResults(Environment env,Globals globals)
{
env.setVariable(TyperSymbols.ModuleId,env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.Eval).apply(MUtils.the_sexecuting(TyperSymbols.GetLeftSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.LeftSymbol).apply(env.lookupVariable(TyperSymbols.Defs).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.ExtSymboltableEnvStar).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals)).forceAllSolutions();
// ModuleId must be set before this FreeP test on TyperProjectScope, which chooses between
// ForceJoinedResults (72) and TRUE (71).
return MUtils.the_sexecuting(TyperSymbols.FreeP,env.lookupVariable(TyperSymbols.TyperProjectScope)).apply(env.lookupVariable(TyperSymbols.ModuleId).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(72,71,this,env,globals));
}
public Flowable ForceJoinedResults(Environment env,Globals globals)
{
// Adds ModuleId to TyperProjectScope, paired with a ClassKeyword form of ModuleId and an empty
// LeftArrowStar call. The next line looks ModuleId up in the same scope, so this binding has to
// exist first.
MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.TyperProjectScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.ModuleId).crossCons(env.lookupVariable(TyperSymbols.ClassKeyword).apply(env.lookupVariable(TyperSymbols.ModuleId).crossCons(env.lookupVariable(TyperSymbols.LeftArrowStar).apply((Compound)Compound.nil,null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).forceAllSolutions();
// ModuleFrame becomes the Vbtable of the value TyperProjectScope now binds to ModuleId.
env.setVariable(TyperSymbols.ModuleFrame,MUtils.the_sexecuting(TyperSymbols.Vbtable,MUtils.the_sexecuting(TyperSymbols.BoundTo,env.lookupVariable(TyperSymbols.TyperProjectScope)).apply(env.lookupVariable(TyperSymbols.ModuleId).crossCons(Compound.nil),null,globals))).forceAllSolutions();
// Into that frame goes VarSymbol, paired with whatever TyperProjectScope binds for VarSymbol.
return MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.ModuleFrame)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.VarSymbol).crossCons(MUtils.the_sexecuting(TyperSymbols.BoundTo,env.lookupVariable(TyperSymbols.TyperProjectScope)).apply(env.lookupVariable(TyperSymbols.VarSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
}
/// <summary>
/// Form 5 matcher: args must be a one-element list whose element is an EPair form. No args, or more
/// than one, give the empty stream.
/// </summary>
public Flowable ParseSingleBody(Compound exp,Environment env,Globals globals)
{
Frame initial  = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil) return ParseBodyForm(exp.car,initial,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseBodyForm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
// wfeFunctorCheckExpression returns null unless exp is a form headed by EPair; only then are its
// operands matched.
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.EPair)) != null) return ParseTwoBindings(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Binds the two operands after the functor to XSymbol and YSymbol, in order; an EPair with one or
/// three operands fails.
/// </summary>
public Flowable ParseTwoBindings(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp.Length() == 2)
{
cframe  = cframe.addBinding(new Binding(TyperSymbols.XSymbol,exp.car));
exp  = exp.cdr;
cframe  = cframe.addBinding(new Binding(TyperSymbols.YSymbol,exp.car));
exp  = exp.cdr;
return cframe;
}
else return KStream.theEmptyStream;
}
public Flowable LookupSecondBinding(Environment env,Globals globals)
{
return env.lookupVariable(TyperSymbols.YSymbol);
}
/// <summary>
/// Form 4 matcher, with the same shape as ParseSingleBody; forms 4 and 5 differ only in which
/// binding their body returns.
/// </summary>
public Flowable ParseSingleClause(Compound exp,Environment env,Globals globals)
{
Frame initial  = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil) return ParseClauseForm(exp.car,initial,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseClauseForm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.EPair)) != null) return ParseClauseBindings(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseClauseBindings(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp.Length() == 2)
{
cframe  = cframe.addBinding(new Binding(TyperSymbols.XSymbol,exp.car));
exp  = exp.cdr;
cframe  = cframe.addBinding(new Binding(TyperSymbols.YSymbol,exp.car));
exp  = exp.cdr;
return cframe;
}
else return KStream.theEmptyStream;
}
public Flowable LookupFirstBinding(Environment env,Globals globals)
{
return env.lookupVariable(TyperSymbols.XSymbol);
}
/// <summary>
/// Form 2 matcher: exactly one argument, which must satisfy isType VbType and is bound to TSymbol.
/// </summary>
public Flowable ParseUnaryBinding(Compound exp,Environment env,Globals globals)
{
Frame frame  = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil)
{
if(AMHelper.isType(TyperSymbols.VbType,exp.car,env,globals)) frame  = frame.addBinding(new Binding(TyperSymbols.TSymbol,exp.car)); else return KStream.theEmptyStream;
return frame;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// RestType is defined from the RefInDynamicP test on T, whose two branches are ifmethod cases 69
/// and 70, and is then read back as the result.
/// </summary>
public Flowable EvaluateUnaryForm(Environment env,Globals globals)
{
((Sexp)env.defineVariable(TyperSymbols.RestType,MUtils.the_sexecuting(TyperSymbols.RefInDynamicP,env.lookupVariable(TyperSymbols.TSymbol)).flatmap(new ifinternalfunction(70,69,this,env,globals)))).forceAllSolutions();
return env.lookupVariable(TyperSymbols.RestType);
}
/// <summary>
/// Form 1 matcher: exactly four arguments bound by position, with no type checks. Example: (m s d
/// n) gives ModuleSymbol=m, SourceScope=s, DestScope=d, NamePropDef=n.
/// </summary>
public Flowable ParseFourBindings(Compound exp,Environment env,Globals globals)
{
Frame frame  = PairFrame.nil;
if(exp.Length() == 4)
{
frame  = frame.addBinding(new Binding(TyperSymbols.ModuleSymbol,exp.car));
exp  = exp.cdr;
frame  = frame.addBinding(new Binding(TyperSymbols.SourceScope,exp.car));
exp  = exp.cdr;
frame  = frame.addBinding(new Binding(TyperSymbols.DestScope,exp.car));
exp  = exp.cdr;
frame  = frame.addBinding(new Binding(TyperSymbols.NamePropDef,exp.car));
exp  = exp.cdr;
return frame;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// ClassType is TypeOfClass of ModuleSymbol evaluated in ExtSymboltableEnvStar, and ClassResult
/// starts as nil. ModSymbol is ClassifyForm's result, which reads ClassType, so ClassType must be
/// defined first.
/// </summary>
public Flowable EvaluateQuadBody(Environment env,Globals globals)
{
((Sexp)env.defineVariable(TyperSymbols.ClassType,env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.TypeOfClass).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.ExtSymboltableEnvStar).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.ClassResult,Compound.nil)).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.ModSymbol,ClassifyForm(env,globals))).forceAllSolutions();
// Branches on DestScope's local FreeP applied to ModSymbol (ifmethod 67 or 68). Each of those
// paths can set ClassResult, so the chain is forced before ClassResult is read.
MUtils.theexecuting(new Compound((Sexp)TyperSymbols.LocalSymbol,new Compound((Sexp)TyperSymbols.FreeP,(Compound)Compound.nil)),env.lookupVariable(TyperSymbols.DestScope)).apply(env.lookupVariable(TyperSymbols.ModSymbol).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(68,67,this,env,globals)).forceAllSolutions();
// Stays nil if the path taken ends in a TRUE branch without setting ClassResult.
return env.lookupVariable(TyperSymbols.ClassResult);
}
/// <summary>
/// First, forced separately, a binding is added through 60 or 59 according to the "ClassType is 3,
/// else 2" test, with ReduceFalseBranch supplying the fallback. Then the ClassType-2 double test
/// runs, whose case 64 is reached only for ClassType other than 2. Only the second chain is
/// returned.
/// </summary>
public Flowable EvaluateCondBranch(Environment env,Globals globals)
{
Flowable tested  = env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.ClassType).crossCons(((Sexp)AtomConstants.Three).crossCons(Compound.nil)),null,globals);
SpecialFormClosure3 closure  = this;
int closureLabel  = 6;
object[] closureState  = new object[2];
closureState[0] = env;
closureState[1] = globals;
tested.flatmap(new GenericInternalFunction(closure,closureLabel,closureState)).flatmap(new ifinternalfunction(60,59,this,env,globals)).forceAllSolutions();
return env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.ClassType).crossCons(((Sexp)AtomConstants.Two).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(62,61,this,env,globals)).flatmap(new ifinternalfunction(64,63,this,env,globals));
}
/// <summary>
/// Short-circuit step: a non-FALSE value from the ClassType-3 test is returned as is, while FALSE
/// triggers the ClassType-2 test, whose value goes through label 5. A symbolic value cannot be
/// decided and raises UnknownErrorException.
/// </summary>
public Flowable ReduceFalseBranch(Sexp arg,Environment env,Globals globals)
{
if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE)
{
Flowable tested  = env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.ClassType).crossCons(((Sexp)AtomConstants.Two).crossCons(Compound.nil)),null,globals);
SpecialFormClosure3 closure  = this;
int closureLabel  = 5;
object[] closureState  = new object[2];
closureState[0] = env;
closureState[1] = globals;
return tested.flatmap(new GenericInternalFunction(closure,closureLabel,closureState));
}
else return arg;
}
/// <summary>
/// Last step of the chain: it rejects a symbolic value and otherwise passes the value through,
/// FALSE included.
/// </summary>
public Flowable ReduceAndCondition(Sexp arg,Environment env,Globals globals)
{
if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE)
return Globals.FALSE;
else return arg;
}
/// <summary>
/// Same logic as ReduceFalseBranch, but the ClassType-2 test continues through label 3.
/// </summary>
public Flowable ReduceOrCondition(Sexp arg,Environment env,Globals globals)
{
if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE)
{
Flowable tested  = env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.ClassType).crossCons(((Sexp)AtomConstants.Two).crossCons(Compound.nil)),null,globals);
SpecialFormClosure3 closure  = this;
int closureLabel  = 3;
object[] closureState  = new object[2];
closureState[0] = env;
closureState[1] = globals;
return tested.flatmap(new GenericInternalFunction(closure,closureLabel,closureState));
}
else return arg;
}
/// <summary>
/// Same check as ReduceAndCondition, used as the last step after label 3.
/// </summary>
public Flowable ReduceFalseConstant(Sexp arg,Environment env,Globals globals)
{
if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE)
return Globals.FALSE;
else return arg;
}
/// <summary>
/// Steps are forced in order because each one reads what the previous one set. ClassDef starts as
/// nil, is filled from DestScope through 47 or 48, has its Vbtable set from SourceScope's
/// LocalSymbol, and then may receive a default property.
/// </summary>
public Flowable EvaluateCondForms(Environment env,Globals globals)
{
((Sexp)env.defineVariable(TyperSymbols.ClassDef,Compound.nil)).forceAllSolutions();
env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.ClassType).crossCons(((Sexp)AtomConstants.Two).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(48,47,this,env,globals)).forceAllSolutions();
MUtils.the_sexecuting(TyperSymbols.SetVbtable,env.lookupVariable(TyperSymbols.ClassDef)).apply(MUtils.the_sexecuting(TyperSymbols.LocalSymbol,env.lookupVariable(TyperSymbols.SourceScope)).crossCons(Compound.nil),null,globals).forceAllSolutions();
// SetDefaultProp (case 52) runs only for a non-null NamePropDef; a null one passes through 50 and
// 51 and ends in TRUE.
env.lookupVariable(TyperSymbols.NullP).apply(env.lookupVariable(TyperSymbols.NamePropDef).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(50,49,this,env,globals)).flatmap(new ifinternalfunction(52,51,this,env,globals)).forceAllSolutions();
// ClassDef is copied into ClassResult, and setVariable's result becomes the value of ifmethod case
// 67.
return env.setVariable(TyperSymbols.ClassResult,env.lookupVariable(TyperSymbols.ClassDef));
}
/// <summary>
/// Only the head of ClassType is inspected: 1 and 3 give AmpId of ModuleSymbol, 2 gives AmpType,
/// and any other value gives Globals.FALSE. The matchers bind nothing, so the adjoined frames add
/// no variables.
/// </summary>
public Flowable ClassifyForm(Environment env,Globals globals)
{
Sexp result  = env.lookupVariable(TyperSymbols.ClassType).getHead();
Flowable test  = null;
if((test = MatchFirstKeyword(result,PairFrame.nil,env,globals)) != (KStream.theEmptyStream))
{
env  = env.adjoin((Frame)((object)test.getHead()));
return env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals);
}
else if((test = MatchSecondKeyword(result,PairFrame.nil,env,globals)) != (KStream.theEmptyStream))
{
env  = env.adjoin((Frame)((object)test.getHead()));
return env.lookupVariable(TyperSymbols.AmpType).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals);
}
else if((test = MatchElseKeyword(result,PairFrame.nil,env,globals)) != (KStream.theEmptyStream))
{
env  = env.adjoin((Frame)((object)test.getHead()));
return env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.ModuleSymbol).crossCons(Compound.nil),null,globals);
}
else return Globals.FALSE;
}
/// <summary>
/// Each of these three matchers returns the frame it was given when expr is equalp to its constant,
/// and the empty stream otherwise.
/// </summary>
public Flowable MatchElseKeyword(Sexp expr,Frame f,Environment env,Globals globals)
{
if(!expr.equalp((Sexp)AtomConstants.Three))        return KStream.theEmptyStream;
else return f;}
public Flowable MatchSecondKeyword(Sexp expr,Frame f,Environment env,Globals globals)
{
if(!expr.equalp((Sexp)AtomConstants.Two))        return KStream.theEmptyStream;
else return f;}
public Flowable MatchFirstKeyword(Sexp expr,Frame f,Environment env,Globals globals)
{
if(!expr.equalp((Sexp)AtomConstants.One))        return KStream.theEmptyStream;
else return f;}
/// <summary>
/// Form 0 binds the whole argument list, as a SegmentAtom, to ArgsSymbol, so this match never
/// fails.
/// </summary>
public Flowable ParseSegmentForm(Compound exp,Environment env,Globals globals)
{
Frame f  = PairFrame.nil;
return BindSegmentAtom(exp,exp,f,env,globals);
}
public Flowable BindSegmentAtom(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
 cframe  = cframe.addBinding(new Binding(TyperSymbols.ArgsSymbol,new SegmentAtom(exp,(Compound)Compound.nil)));
return cframe; }
public Flowable EvaluateSegmentBody(Environment env,Globals globals)
{
return EvaluateSegmentForm(env,globals);
}
/// <summary>
/// Dispatches on the shape of Args' first element, taken through SegmentFirst. (LeftArrow id
/// (RestKeyword (ArrowKeyword …) (ArrowKeyword …))) matches ParseHeadForm. (LeftArrow id
/// (RestKeyword (ArrayKeyword (ClassKeyword …)) (ArrayKeyword (ClassKeyword …)))) matches
/// ParseSeqHead.
/// </summary>
public Flowable EvaluateSegmentForm(Environment env,Globals globals)
{
Sexp x  = env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.ArgsSymbol).crossCons(Compound.nil),null,globals).getHead();
Flowable frame  = null;
Frame initial  = PairFrame.nil;
if((frame = ParseHeadForm(x,initial,env,globals)) != (KStream.theEmptyStream))
{
env  = env.adjoin((Frame)((object)frame.getHead()));
// Adds IdSymbol to TyperCurrentModuleScope, paired with a RestKeyword form of
// TyperLastEvaluatedFunc evaluated in env.optimize(), followed by TyperLastEvaluatedFunc itself.
return MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.TyperCurrentModuleScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.IdSymbol).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.TyperLastEvaluatedFunc).crossCons(((Sexp)env.optimize()).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(TyperSymbols.TyperLastEvaluatedFunc).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
}
else if((frame = ParseSeqHead(x,initial,env,globals)) != (KStream.theEmptyStream))
{
env  = env.adjoin((Frame)((object)frame.getHead()));
// Same as the first branch, with ArrayKeyword of TyperLastEvaluatedType in place of
// TyperLastEvaluatedFunc.
return MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.TyperCurrentModuleScope)).apply(env.lookupVariable(TyperSymbols.LeftArrow).apply(env.lookupVariable(TyperSymbols.IdSymbol).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.ArrayKeyword).apply(env.lookupVariable(TyperSymbols.TyperLastEvaluatedType).crossCons(Compound.nil),null,globals).crossCons(((Sexp)env.optimize()).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(TyperSymbols.ArrayKeyword).apply(env.lookupVariable(TyperSymbols.TyperLastEvaluatedType).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
}
else 
{
frame  = PairFrame.nil;
env  = env.adjoin((Frame)((object)frame.getHead()));
// With no shape matched, crossAppend splices Args in as AddBinding's own arguments instead of
// wrapping them in a LeftArrow pair.
return MUtils.the_sexecuting(TyperSymbols.AddBinding,env.lookupVariable(TyperSymbols.TyperCurrentModuleScope)).apply(env.lookupVariable(TyperSymbols.ArgsSymbol).crossAppend(Compound.nil),null,globals);}
}
public Flowable ParseSeqHead(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.LeftArrow)) != null) return ParseSeqTail(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Needs the id plus exactly one more element; (LeftArrow id) and (LeftArrow id a b) both fail.
/// </summary>
public Flowable ParseSeqTail(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp  != Compound.nil)        {
cframe  = cframe.addBinding(new Binding(TyperSymbols.IdSymbol,exp.car));
exp  = exp.cdr;
}
else return KStream.theEmptyStream;
if(exp != Compound.nil && exp.cdr == Compound.nil) return ParseSeqEnd(exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseSeqEnd(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword)) != null) return EvaluateSeqRest(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Matches RestKeyword's first operand with ParseHeadArg. Then, for each resulting frame, call
/// label 1 matches the remaining operands with ParseTailArgs, extending the frame that already
/// holds ESymbol. A RestKeyword with no operands fails.
/// </summary>
public Flowable EvaluateSeqRest(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp != Compound.nil)
{
Flowable literalres  = ParseHeadArg(exp.car,cframe,env,globals);
SpecialFormClosure3 literalclo  = this;
int closureid  = 1;
object[] literalstate  = new object[3];
literalstate[0] = exp.cdr;
literalstate[1] = env;
literalstate[2] = globals;
return literalres.flatmap(new GenericInternalFunction(literalclo,closureid,literalstate));}
else return KStream.theEmptyStream;
}
/// <summary>
/// Exactly one operand must remain, of shape (ArrayKeyword (ClassKeyword …)), and the ClassKeyword
/// operands become FSymbol.
/// </summary>
public Flowable ParseTailArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil) return ParseTailOne(exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseTailOne(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrayKeyword)) != null) return ParseTailPair(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseTailPair(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil) return ParseTailTerm(exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseTailTerm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ClassKeyword)) != null) return BindTailSegment(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable BindTailSegment(Compound exp,Frame cframe,Environment env,Globals globals){
 return BindTailSegmentAtom(exp,exp,cframe,env,globals);}
public Flowable BindTailSegmentAtom(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
 cframe  = cframe.addBinding(new Binding(TyperSymbols.FSymbol,new SegmentAtom(exp,(Compound)Compound.nil)));
return cframe; }
/// <summary>
/// Requires an ArrayKeyword form with exactly one operand, itself a ClassKeyword form. Its
/// operands, any number including none, are bound as ESymbol.
/// </summary>
public Flowable ParseHeadArg(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrayKeyword)) != null) return ParseHeadPair(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseHeadPair(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil) return ParseHeadTerm(exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseHeadTerm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ClassKeyword)) != null) return BindHeadSegment(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable BindHeadSegment(Compound exp,Frame cframe,Environment env,Globals globals){
 return BindHeadSegmentAtom(exp,exp,cframe,env,globals);}
public Flowable BindHeadSegmentAtom(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
 cframe  = cframe.addBinding(new Binding(TyperSymbols.ESymbol,new SegmentAtom(exp,(Compound)Compound.nil)));
return cframe; }
public Flowable ParseHeadForm(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.LeftArrow)) != null) return ParseHeadRest(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Same rule as ParseSeqTail: the id is bound to IdSymbol, and exactly one RestKeyword form must
/// follow.
/// </summary>
public Flowable ParseHeadRest(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp != Compound.nil)
{
cframe  = cframe.addBinding(new Binding(TyperSymbols.IdSymbol,exp.car));
exp  = exp.cdr;
}
else return KStream.theEmptyStream;
if(exp != Compound.nil && exp.cdr == Compound.nil) return ParseHeadEnd(exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseHeadEnd(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword)) != null) return EvaluateHeadSegments(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Counterpart of EvaluateSeqRest for the ArrowKeyword shape: the first operand goes through
/// ParseArgsHead into SSymbol, and the rest is resumed through call label 0 and ParseArgsPair into
/// RSymbol.
/// </summary>
public Flowable EvaluateHeadSegments(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp  != Compound.nil)        {
Flowable literalres  = ParseArgsHead(exp.car,cframe,env,globals);
SpecialFormClosure3 literalclo  = this;
int closureid  = 0;
object[] literalstate  = new object[3];
literalstate[0] = exp.cdr;
literalstate[1] = env;
literalstate[2] = globals;
return literalres.flatmap(new GenericInternalFunction(literalclo,closureid,literalstate));}
else return KStream.theEmptyStream;
}
/// <summary>
/// Exactly one operand may remain, and it must be an ArrowKeyword form; its operands become
/// RSymbol.
/// </summary>
public Flowable ParseArgsPair(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil) return ParseArgsEnd(exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ParseArgsEnd(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrowKeyword)) != null) return BindArgSegment(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable BindArgSegment(Compound exp,Frame cframe,Environment env,Globals globals){
 return BindArgSegmentAtom(exp,exp,cframe,env,globals);}
public Flowable BindArgSegmentAtom(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
 cframe  = cframe.addBinding(new Binding(TyperSymbols.RSymbol,new SegmentAtom(exp,(Compound)Compound.nil)));
return cframe; }
/// <summary>
/// Operands of the ArrowKeyword form, of any count, are bound as SSymbol.
/// </summary>
public Flowable ParseArgsHead(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrowKeyword)) != null) return BindArgSegmentEnd(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable BindArgSegmentEnd(Compound exp,Frame cframe,Environment env,Globals globals){
 return BindArgSegmentAtomEnd(exp,exp,cframe,env,globals);}
public Flowable BindArgSegmentAtomEnd(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
 cframe  = cframe.addBinding(new Binding(TyperSymbols.SSymbol,new SegmentAtom(exp,(Compound)Compound.nil)));
return cframe; }
}
}
