/*
 * Implements the call and continuation entry points of a rule closure. apply picks a binder and a
 * body by closureid, binds the call arguments into a frame, and runs the body in the closure's
 * environment extended by that frame. call resumes suspended work: the label fixed when a
 * GenericInternalFunction was created selects the method to continue, the captured state array
 * supplies its inputs, and arg usually supplies the next frame. The EvaluateExpression chain takes
 * apart a list form into Modified and Table bindings and returns the empty stream on any mismatch.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using PHPTyper;
using PHPTyper.Closures;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures
{
public partial class RuleClosure : ClosureAtom
{
/// <summary>
/// Accepts only a ListAtom whose first element equals the value bound to F. For (f x a b) with F
/// bound to f, the resulting frame adds Modified = x and Table = (a b); any other shape yields the
/// empty stream.
/// </summary>
public Flowable EvaluateExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if (exp is ListAtom)
	return MatchHead(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
else
	return KStream.theEmptyStream;
}
public Flowable MatchHead(Compound exp, Frame cframe, Environment env, Globals globals)
{
// The nil test comes first so car is never read from an empty list; the head is compared with
// equalp against the first value bound to F in the current frame.
if (exp != Compound.nil && cframe.getBinding(TyperSymbols.F).firstValue().equalp(exp.car) )
	exp = exp.cdr;
else
	return KStream.theEmptyStream;
// A form holding only the head, such as (f), has nothing left to bind and fails here.
if (exp != Compound.nil)
	return EvaluateTail(exp.withEndingAtomToKons(), cframe, env, globals);
else
	return KStream.theEmptyStream;
}
public Flowable EvaluateTail(Sexp exp, Frame cframe, Environment env, Globals globals) => EvaluateListAtom(exp, cframe, env, globals);
public Flowable EvaluateListAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if (exp is ListAtom)
	return BindArguments(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
else
	return KStream.theEmptyStream;
}
/// <summary>
/// Receives the list without its head. For (f x) it gets (x), binds Modified to x, then fails at
/// the second check because no Table elements remain, so at least three elements are needed
/// overall.
/// </summary>
public Flowable BindArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (exp != Compound.nil)
{ cframe = cframe.addBinding(new Binding(TyperSymbols.Modified, (Flowable)exp.car)); exp = exp.cdr; }
else
	return KStream.theEmptyStream;
if (exp != Compound.nil)
	return BindRest(exp.withEndingAtomToKons(), cframe, env, globals);
else
	return KStream.theEmptyStream;
}
/// <summary>
/// Binds the whole remaining list to Table and returns the extended frame itself as the result, so
/// success is a frame and an earlier failure is the empty stream.
/// </summary>
public Flowable BindRest(Sexp exp, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(TyperSymbols.Table, (Flowable)exp));
return cframe;
}
/// <summary>
/// The layout of state depends on the label: labels whose methods take a frame read it from arg,
/// while the others take every input from state and pass on the cdr of the list in state[0].
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{	
Flowable result = null;
switch (label)
{
case 0: result = MatchRemainder( (Compound)state[0],(Frame)arg, (Environment)state[1], (Globals)state[2]); break;
case 1: result = MatchRepeatSegment((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 2: result = MatchCharSegment((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 3: result = BindValue( (Sexp)state[0],(Frame)arg, (Environment)state[1], (Globals)state[2]); break;
case 4: result = MatchAllElements( (Compound)state[0],(Frame)arg, (Environment)state[1], (Globals)state[2]); break;
case 5: result = MatchSegmentRepeat((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 6: result = MatchFunctorSegment((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 7: result = MatchSegmentSequence((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 8: result = MatchSegmentPattern( (Compound)state[0],(Compound)state[1],(Frame)arg, (Environment)state[2], (Globals)state[3]); break;
case 9: result = MatchSegmentStart((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 10: result = MatchSegmentStreams((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 11: result = EvaluateBranchSegments( (Compound)state[0],(Compound)state[1],(Frame)arg, (Environment)state[2], (Globals)state[3]); break;
case 12: result = EvaluateSegmentSequence( (Compound)state[0],(Frame)arg, (Environment)state[1], (Globals)state[2]); break;
case 13: result = EvaluateSegmentsInterleaved((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
// Filter used by label 15: keeps the saved frame when a condition value is not FALSE, otherwise
// yields the empty stream.
case 14: if (arg != Globals.FALSE) result = (Flowable)state[0]; else return KStream.theEmptyStream; break;
case 15:
Flowable b15 = null;
b15 = EvaluateCondition(((Environment)state[0]).adjoin((Frame)arg), (Globals)state[1]);
// A single condition value decides directly, returning the frame unchanged or nothing; several
// values are flat-mapped through label 14, so the frame is emitted once per non-FALSE value.
if (b15 == KStream.theEmptyStream) result = KStream.theEmptyStream; else if (b15.isSingletonStream()) { if (b15!=Globals.FALSE) return arg; result = KStream.theEmptyStream; }
else return ((Flowable)b15).flatmap(new GenericInternalFunction(this, 14, new object[]{arg}));break;
case 16: result = EvaluateConditionEntry( (Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
case 17: result = MatchConditionElements( (Compound)state[0],(Frame)arg, (Environment)state[1], (Globals)state[2]); break;
case 18: result = MatchConditionRepeat((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 19: result = MatchConditionSegment((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 20: result = MatchConditionSequence((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 21: result = EvaluateConditionBranch( (Compound)state[0],(Compound)state[1],(Frame)arg, (Environment)state[2], (Globals)state[3]); break;
case 22: result = MatchConditionStart((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 23: result = MatchConditionStreams((Compound)((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]); break;
case 24: result = BuildSegmentMatch( (Compound)state[0],(Compound)state[1],(Frame)arg, (Environment)state[2], (Globals)state[3]); break;
case 25: result = MatchExpressionEntry( (Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
// Resumes a Callxoperator call from apply: each binding frame from the flatmap is adjoined to the
// closure's environment and the rules run once per frame, with the adjoined environment also kept
// in the static addjoinresult.
case 26: InternalFunction.addjoinresult = (env.adjoin((Frame)(((Flowable)arg).getHead())));
   result = RunRules(InternalFunction.addjoinresult, (Globals)state[0]); break;
case 27: if (arg != Globals.FALSE) result = (Flowable)state[0]; else return KStream.theEmptyStream; break;
case 28: InternalFunction.addjoinresult = (env.adjoin((Frame)(((Flowable)arg).getHead())));
   result = ExecuteProgram(InternalFunction.addjoinresult, (Globals)state[0]); break;
}
return result;
}
/// <summary>
/// Selects which binder and body pair apply uses; set only by the constructor.
/// </summary>
int closureid = 0;
public RuleClosure (int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
/// <summary>
/// Outside the flatmap path, only the first binding frame is used, through getHead. When binding
/// yields the empty stream, exp decides the outcome: the empty stream for Callxoperator, the symbol
/// itself for a SymbolAtom, otherwise an OutOfTheLanguageException.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{	
Flowable result = null;
Flowable arg00=null;
switch (closureid)
{
case 4: arg00 = BindSingleValue(args, env, globals); if (arg00 != KStream.theEmptyStream) result = ResetAndSolveEntry(env.adjoin((Frame)(arg00.getHead())), globals); break;
case 3: arg00 = BindSingleArgument(args, env, globals); if (arg00 != KStream.theEmptyStream) result = ProcessAssertion(env.adjoin((Frame)(arg00.getHead())), globals); break;
case 2: arg00 = BindSingleElement(args, env, globals); if (arg00 != KStream.theEmptyStream) result = EvaluateBindingsEnv(env.adjoin((Frame)(arg00.getHead())), globals); break;
// For ids 5 and 1, a Callxoperator call returns a flatmap over every binding frame, resumed
// through labels 28 and 26 of call, rather than using only the first frame.
case 5: arg00 = RunQuery(args, env, globals); if (arg00 != KStream.theEmptyStream) if (exp != TyperSymbols.Callxoperator) result = ExecuteProgram(env.adjoin((Frame)(arg00.getHead())), globals); else return ((Flowable)arg00).flatmap(new GenericInternalFunction(this, 28, new object[]{globals})); break;
case 1: arg00 = BindPair(args, env, globals); if (arg00 != KStream.theEmptyStream) if (exp != TyperSymbols.Callxoperator) result = RunRules(env.adjoin((Frame)(arg00.getHead())), globals); else return ((Flowable)arg00).flatmap(new GenericInternalFunction(this, 26, new object[]{globals})); break;
case 0: arg00 = BindTwoElements(args, env, globals); if (arg00 != KStream.theEmptyStream) result = RunTransform(env.adjoin((Frame)(arg00.getHead())), globals); break;
}
if (arg00 == KStream.theEmptyStream)
	if (exp == TyperSymbols.Callxoperator)
	 result = KStream.theEmptyStream;
	else if ((exp is SymbolAtom))
	 result = exp;
	else throw new OutOfTheLanguageException(exp);
return result;
}
}
}
