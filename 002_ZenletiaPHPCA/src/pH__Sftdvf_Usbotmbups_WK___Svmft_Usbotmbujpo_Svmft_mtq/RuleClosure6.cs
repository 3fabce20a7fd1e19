/*
 * Implements four pattern-matching rules as one serializable closure. apply picks a rule by
 * closureid and matches the argument list against that rule's pattern, which gives a stream of
 * binding frames. It then builds a result from the rule's template, evaluated in the closure
 * environment extended with a frame. Each matcher is a chain of small methods: each one checks one
 * level of an s-expression, adds bindings to a Frame, and returns that frame or
 * KStream.theEmptyStream. Where several frames can arise, the chain hands GenericInternalFunction
 * and GenericPromise continuations to flatmap and interleave, and their numeric labels come back
 * through call.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using java = Zenletia.Kablok.Runtime.utils.java;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using System;
/// <summary>
/// A closure whose behaviour is fixed by closureid. Match methods build frames from PairFrame.nil,
/// and template methods read those bindings back through env.lookupVariable after env.adjoin.
/// </summary>
[Serializable] 
public class RuleClosure6 : ClosureAtom
{
/// <summary>
/// Rule 3 entry: the argument list must hold exactly one element, so both an empty list and a list
/// of two or more elements yield the empty stream.
/// </summary>
public Flowable EvaluateSingleArgument(Compound exp,Environment env,Globals globals){
Frame cframe = PairFrame.nil;
if (((exp!=Compound.nil)&&(((object)exp.cdr)==Compound.nil))) return MatchFunctorArguments(exp.car,cframe,env,globals); else return KStream.theEmptyStream;}
public Flowable MatchFunctorArguments(Sexp exp,Frame cframe,Environment env,Globals globals){
// wfeFunctorCheckExpression returns null unless exp is a form headed by CallMarker. On success,
// exp is reassigned to the checked form, and its cdr (the operands) is matched next.
if ((java.lang.Object.refeq((exp = WfeHelper.wfeFunctorCheckExpression(exp,RuleSymbols.CallMarker)),null)==false)) return BindIdentifierList(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;}
/// <summary>
/// The first operand is accepted only if AMHelper reports it as a DotnetNewExpression, and it is
/// bound to Exp. A form with no operands fails, but a form with one operand succeeds, because the
/// rest may be empty.
/// </summary>
public Flowable BindIdentifierList(Compound exp,Frame cframe,Environment env,Globals globals){
if ((exp==Compound.nil)==false)
{ if (AMHelper.isType(RuleSymbols.DotnetNewExpression,exp.car,env,globals)) cframe = cframe.addBinding(new Binding(RuleSymbols.Exp,(Flowable)exp.car)); else return KStream.theEmptyStream;
 exp = exp.cdr;}
else return KStream.theEmptyStream;
return BindRemainingSegment(exp,exp,cframe,env,globals);}
/// <summary>
/// Binds every operand after the first to Rest as one SegmentAtom. This step cannot fail, so an
/// empty remainder gives an empty segment.
/// </summary>
public Flowable BindRemainingSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
{  cframe = cframe.addBinding(new Binding(RuleSymbols.Rest,(Flowable)new SegmentAtom(exp,Compound.nil))); 
 return cframe;}
}
public Flowable ExpandTemplate(Environment env,Globals globals){
return ApplyTemplateFrame(env,globals);}
/// <summary>
/// Runs SolveNewAsStat on the bound Exp and keeps only the head of its result stream. If that head
/// is a Bag form with exactly two operands, the method rebuilds it; otherwise it returns
/// Globals.FALSE.
/// </summary>
public Flowable ApplyTemplateFrame(Environment env,Globals globals){
Sexp solved = env.lookupVariable(RuleSymbols.SolveNewAsStat).apply(env.lookupVariable(RuleSymbols.Exp).crossCons((Flowable)Compound.nil),(Flowable)null,globals).getHead();
Flowable nSeg = null;
Frame cframe = PairFrame.nil;
// The match works on a fresh frame, separate from the frame that produced Exp. Its bindings for
// Decl and NewExp are adjoined on top of the env that already holds Exp and Rest.
if (((System.Object)(nSeg = MatchPatternHead(solved,cframe,env,globals))!=(System.Object)KStream.theEmptyStream))
{ env = env.adjoin((Frame)nSeg.getHead());
 // Produces Bag(Decl, CallMarker(NewExp, r1, ..., rn)), where r1..rn are spliced from Rest by
 // crossAppend. For example, with Rest bound to the segment (a b), the CallMarker call receives
 // (NewExp a b).
 return env.lookupVariable(RuleSymbols.Bag).apply(env.lookupVariable(RuleSymbols.Decl).crossCons(env.lookupVariable(RuleSymbols.CallMarker).apply(env.lookupVariable(RuleSymbols.NewExp).crossCons(env.lookupVariable(RuleSymbols.Rest).crossAppend((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);}
else return Globals.FALSE;}
public Flowable MatchPatternHead(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((java.lang.Object.refeq((exp = WfeHelper.wfeFunctorCheckExpression(exp,RuleSymbols.Bag)),null)==false)) return BindPairPattern(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;}
/// <summary>
/// Accepts exactly two operands and binds them to Decl and NewExp in that order. A Bag form with
/// one or three operands fails here.
/// </summary>
public Flowable BindPairPattern(Compound exp,Frame cframe,Environment env,Globals globals){
if ((exp.Length()==2))
{ cframe = cframe.addBinding(new Binding(RuleSymbols.Decl,(Flowable)exp.car));
 exp = exp.cdr;
 cframe = cframe.addBinding(new Binding(RuleSymbols.NewExp,(Flowable)exp.car));
 exp = exp.cdr;
 return cframe;}
else return KStream.theEmptyStream;}
public Flowable MatchSingleOperand(Compound exp,Environment env,Globals globals){
Frame cframe = PairFrame.nil;
// Rule 2 entry: exactly one argument, which must be an IdMarker form with exactly one operand.
if (((exp!=Compound.nil)&&(((object)exp.cdr)==Compound.nil))) return MatchOperandForm(exp.car,cframe,env,globals); else return KStream.theEmptyStream;}
public Flowable MatchOperandForm(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((java.lang.Object.refeq((exp = WfeHelper.wfeFunctorCheckExpression(exp,RuleSymbols.IdMarker)),null)==false)) return BindSingleOperand(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;}
public Flowable BindSingleOperand(Compound exp,Frame cframe,Environment env,Globals globals){
if (((exp!=Compound.nil)&&(((object)exp.cdr)==Compound.nil)))
{  cframe = cframe.addBinding(new Binding(RuleSymbols.Name,(Flowable)exp.car));
 return cframe;}
else return KStream.theEmptyStream;}
/// <summary>
/// Returns the bound operand unchanged. For example, IdMarker(foo) yields foo.
/// </summary>
public Flowable ResolveSingleOperand(Environment env,Globals globals){
return env.lookupVariable(RuleSymbols.Name);}
public Flowable MatchUnaryForm(Compound exp,Environment env,Globals globals){
Frame cframe = PairFrame.nil;
// Rule 1 entry: exactly one argument, which must be a DotMarker form.
if (((exp!=Compound.nil)&&(((object)exp.cdr)==Compound.nil))) return MatchUnaryFunctor(exp.car,cframe,env,globals); else return KStream.theEmptyStream;}
public Flowable MatchUnaryFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((java.lang.Object.refeq((exp = WfeHelper.wfeFunctorCheckExpression(exp,RuleSymbols.DotMarker)),null)==false)) return BindTwoOperands(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;}
/// <summary>
/// Accepts exactly two operands, binding the first to XSymbol and the second to Name.
/// </summary>
public Flowable BindTwoOperands(Compound exp,Frame cframe,Environment env,Globals globals){
if ((exp.Length()==2))
{ cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol,(Flowable)exp.car));
 exp = exp.cdr;
 cframe = cframe.addBinding(new Binding(RuleSymbols.Name,(Flowable)exp.car));
 exp = exp.cdr;
 return cframe;}
else return KStream.theEmptyStream;}
public Flowable BuildOperandExpression(Environment env,Globals globals){
// Builds a string by appending three parts in order: DotnetAddNames applied to XSymbol, then
// AtomTable.DotString, then Name.
return env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.DotnetAddNames).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons(((Sexp)AtomTable.DotString).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons((Flowable)Compound.nil))),(Flowable)null,globals);}
/// <summary>
/// Rule 0 entry. The first argument is skipped without being inspected. The second must be an
/// AssignMarker form, and the arguments after it go to BindHeadAndTail through label 6. A full
/// match therefore looks like (_, AssignMarker(L, op(L, R)), T1, T2).
/// </summary>
public Flowable MatchLeadingPattern(Compound exp,Environment env,Globals globals){
Frame cframe = PairFrame.nil;
if ((exp!=Compound.nil))
exp = exp.cdr;
else return KStream.theEmptyStream;
if ((exp!=Compound.nil))
return MatchHeadedPattern(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,6,new object[] {exp.cdr, env, globals})); else return KStream.theEmptyStream;}
public Flowable BindHeadAndTail(Compound exp,Frame cframe,Environment env,Globals globals){
// Requires exactly two trailing arguments, bound to LeftType and RightType. With three trailing
// arguments the whole rule fails.
if ((exp.Length()==2))
{ cframe = cframe.addBinding(new Binding(RuleSymbols.LeftType,(Flowable)exp.car));
 exp = exp.cdr;
 cframe = cframe.addBinding(new Binding(RuleSymbols.RightType,(Flowable)exp.car));
 exp = exp.cdr;
 return cframe;}
else return KStream.theEmptyStream;}
public Flowable MatchHeadedPattern(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((java.lang.Object.refeq((exp = WfeHelper.wfeFunctorCheckExpression(exp,RuleSymbols.AssignMarker)),null)==false)) return BindSequenceTail(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream;}
/// <summary>
/// Binds the first operand of AssignMarker to LeftSide. The remainder must then be exactly one
/// expression, which is checked as a compound form.
/// </summary>
public Flowable BindSequenceTail(Compound exp,Frame cframe,Environment env,Globals globals){
if ((exp!=Compound.nil))
{ cframe = cframe.addBinding(new Binding(RuleSymbols.LeftSide,(Flowable)exp.car));
 exp = exp.cdr;}
else return KStream.theEmptyStream;
if (((exp!=Compound.nil)&&(((object)exp.cdr)==Compound.nil))) return MatchCheckedSequence(exp.car,cframe,env,globals); else return KStream.theEmptyStream;}
public Flowable MatchCheckedSequence(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((java.lang.Object.refeq((exp = WfeHelper.wfeCheckExpression(exp)),null)==false)) return MatchSequenceHead(((Compound)exp),cframe,env,globals); else return KStream.theEmptyStream;}
/// <summary>
/// Matches the head of the nested form as the operator. Label 5 then checks its operands against
/// the LeftSide binding already in the frame.
/// </summary>
public Flowable MatchSequenceHead(Compound exp,Frame cframe,Environment env,Globals globals){
if ((exp!=Compound.nil))
return MatchPatternBranch(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,5,new object[] {exp.cdr, env, globals})); else return KStream.theEmptyStream;}
/// <summary>
/// The first operand must be equalp to the value already bound to LeftSide, so AssignMarker(x,
/// op(x, y)) matches but AssignMarker(x, op(z, y)) does not, unless z is equalp to x. The second
/// operand becomes RightSide.
/// </summary>
public Flowable MatchKeywordPair(Compound exp,Frame cframe,Environment env,Globals globals){
if ((exp.Length()==2))
if (((cframe.getBinding(RuleSymbols.LeftSide).firstValue()).equalp(exp.car))==false) return KStream.theEmptyStream;
 else
{ exp = exp.cdr;
 cframe = cframe.addBinding(new Binding(RuleSymbols.RightSide,(Flowable)exp.car));
 exp = exp.cdr;
 return cframe;}
else return KStream.theEmptyStream;}
/// <summary>
/// After one of the operator keywords accepts the head, label 4 binds the head itself as Operator.
/// The bound value may be the typed expression wrapping the keyword, not the bare keyword.
/// </summary>
public Flowable MatchPatternBranch(Sexp exp,Frame cframe,Environment env,Globals globals){
Flowable nSeg = null;
nSeg = MatchAlternatives(exp,cframe,env,globals);
return nSeg.flatmap(new GenericInternalFunction(this,4,new object[] {exp, env, globals}));}
public Flowable BindLiteralExpression(Sexp exp,Frame cframe,Environment env,Globals globals){
cframe = cframe.addBinding(new Binding(RuleSymbols.Operator,(Flowable)exp));
return cframe;}
/// <summary>
/// Tries PlusMarker first. The other keywords are chained lazily through promises: label 3 tries
/// MinusMarker, 2 tries MultiplyMarker, 1 tries DivideMarker and 0 tries DivMarker. Results are
/// interleaved, so every keyword that accepts exp contributes one frame.
/// </summary>
public Flowable MatchAlternatives(Sexp exp,Frame cframe,Environment env,Globals globals){
Frame nca = cframe;
Flowable nSeg = null;
nSeg = MatchLeadKeyword(exp,cframe,env,globals);
return nSeg.interleave(new GenericPromise(this,3,new object[] {exp, nca, env, globals}));}
/// <summary>
/// Each keyword matcher below follows the same rule: exp passes if it is equalp to the keyword, or
/// if it is a typed expression whose inner expression is equalp to it. On success the frame is
/// returned unchanged.
/// </summary>
public Flowable MatchDefaultKeyword(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((exp.equalp(RuleSymbols.DivMarker)==false))
if ((exp.typedExpressionp()==false)||
((exp.getExpression().equalp(RuleSymbols.DivMarker))==false)) return KStream.theEmptyStream;
return cframe;}
public Flowable MatchArrowKeyword(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((exp.equalp(RuleSymbols.DivideMarker)==false))
if ((exp.typedExpressionp()==false)||
((exp.getExpression().equalp(RuleSymbols.DivideMarker))==false)) return KStream.theEmptyStream;
return cframe;}
public Flowable MatchSeparatorKeyword(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((exp.equalp(RuleSymbols.MultiplyMarker)==false))
if ((exp.typedExpressionp()==false)||
((exp.getExpression().equalp(RuleSymbols.MultiplyMarker))==false)) return KStream.theEmptyStream;
return cframe;}
public Flowable MatchEllipsisKeyword(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((exp.equalp(RuleSymbols.MinusMarker)==false))
if ((exp.typedExpressionp()==false)||
((exp.getExpression().equalp(RuleSymbols.MinusMarker))==false)) return KStream.theEmptyStream;
return cframe;}
public Flowable MatchLeadKeyword(Sexp exp,Frame cframe,Environment env,Globals globals){
if ((exp.equalp(RuleSymbols.PlusMarker)==false))
if ((exp.typedExpressionp()==false)||
((exp.getExpression().equalp(RuleSymbols.PlusMarker))==false)) return KStream.theEmptyStream;
return cframe;}
/// <summary>
/// Turns Operator into a string, appends AtomTable.EqualsString, converts the result back to a
/// symbol, and applies that to (LeftSide RightSide). The outcome is then passed to Eval together
/// with env.optimize().
/// </summary>
public Flowable BuildTemplateExpression(Environment env,Globals globals){
return env.lookupVariable(RuleSymbols.Eval).apply(env.lookupVariable(RuleSymbols.StringToSymbol).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.SymbolToString).apply(env.lookupVariable(RuleSymbols.Operator).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons(((Sexp)AtomTable.EqualsString).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).apply(env.lookupVariable(RuleSymbols.LeftSide).crossCons(env.lookupVariable(RuleSymbols.RightSide).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons(((Sexp)env.optimize()).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);}
/// <summary>
/// Continuation dispatcher. Labels 0–3 re-enter the keyword chain using state alone. Labels 4–6
/// take the frame to extend from arg. Labels 7–10 adjoin the head of arg to the closure's own env
/// and run one rule's template with the Globals saved in state[0].
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg){
Flowable result = null;
switch(label){
case 0:{ result = MatchDefaultKeyword ((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;}
case 1:{ result = MatchArrowKeyword ((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave(new GenericPromise(this,0,new object[] {(Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]})); break;}
case 2:{ result = MatchSeparatorKeyword ((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave(new GenericPromise(this,1,new object[] {(Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]})); break;}
case 3:{ result = MatchEllipsisKeyword ((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]).interleave(new GenericPromise(this,2,new object[] {(Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]})); break;}
// For labels 4 to 6, state holds the expression still to match plus env and globals, while arg
// carries the frame produced by the previous step.
case 4:{ result = BindLiteralExpression ((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;}
case 5:{ result = MatchKeywordPair ((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;}
case 6:{ result = BindHeadAndTail ((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;}
// InternalFunction.addjoinresult is assigned through the type name, so it is shared; each label
// writes it and then reads it at once within the same case.
case 7:{ InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = BuildTemplateExpression (InternalFunction.addjoinresult,(Globals)state[0]); break;}
case 8:{ InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = BuildOperandExpression (InternalFunction.addjoinresult,(Globals)state[0]); break;}
case 9:{ InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = ResolveSingleOperand (InternalFunction.addjoinresult,(Globals)state[0]); break;}
case 10:{ InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = ExpandTemplate (InternalFunction.addjoinresult,(Globals)state[0]); break;}
}
return result;
}
/// <summary>
/// Selects the rule that apply runs: 0 to 3 map to the leading-pattern, DotMarker, IdMarker and
/// CallMarker rules respectively.
/// </summary>
int closureid = 0;
/// <summary>
/// Only the environment is passed to the base class; cid is stored, and the globals parameter is
/// not kept.
/// </summary>
public RuleClosure6(int cid, Environment env, Globals globals) : base(env) { closureid=cid; }
/// <summary>
/// In each case, when exp is CallXOperator the result is a lazy stream with one template result per
/// match frame; any other exp evaluates the template once, with the first frame only. A closureid
/// outside 0 to 3 leaves frames and result null, so null is returned.
/// </summary>
public override Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Flowable exp,Globals globals){
Flowable result = null;
Flowable frames = null;
switch(closureid){
case 3:

frames = EvaluateSingleArgument(args,env,globals);
if (((System.Object)frames!=(System.Object)KStream.theEmptyStream))
if (((System.Object)exp!=(System.Object)RuleSymbols.CallXOperator)) result = ExpandTemplate(env.adjoin((Frame)frames.getHead()),globals); else result = frames.flatmap(new GenericInternalFunction(this,10,new object[] {globals}));break;
case 2:

frames = MatchSingleOperand(args,env,globals);
if (((System.Object)frames!=(System.Object)KStream.theEmptyStream))
if (((System.Object)exp!=(System.Object)RuleSymbols.CallXOperator)) result = ResolveSingleOperand(env.adjoin((Frame)frames.getHead()),globals); else result = frames.flatmap(new GenericInternalFunction(this,9,new object[] {globals}));break;
case 1:

frames = MatchUnaryForm(args,env,globals);
if (((System.Object)frames!=(System.Object)KStream.theEmptyStream))
if (((System.Object)exp!=(System.Object)RuleSymbols.CallXOperator)) result = BuildOperandExpression(env.adjoin((Frame)frames.getHead()),globals); else result = frames.flatmap(new GenericInternalFunction(this,8,new object[] {globals}));break;
case 0:

frames = MatchLeadingPattern(args,env,globals);
if (((System.Object)frames!=(System.Object)KStream.theEmptyStream))
if (((System.Object)exp!=(System.Object)RuleSymbols.CallXOperator)) result = BuildTemplateExpression(env.adjoin((Frame)frames.getHead()),globals); else result = frames.flatmap(new GenericInternalFunction(this,7,new object[] {globals}));break;
}
// On a failed match, a CallXOperator caller gets the empty stream, a SymbolAtom exp is returned as
// the result, and any other exp raises OutOfTheLanguageException.
if (((System.Object)frames==(System.Object)KStream.theEmptyStream))
if (((System.Object)exp==(System.Object)RuleSymbols.CallXOperator)) result = KStream.theEmptyStream;
else if (exp is SymbolAtom) result = exp;
else throw new OutOfTheLanguageException(exp);
return result;}
}
}
