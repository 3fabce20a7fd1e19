/*
 * Implements four pattern-matching clauses of one closure, chosen by the id given to the
 * constructor. apply hands the argument list to that clause's matcher. A matcher returns either a
 * frame of bindings or KStream.theEmptyStream. On a match, apply adjoins the frame to the captured
 * environment and runs the paired body method, which looks its variables up by symbol. When the
 * matcher fails, what apply returns depends on the exp argument. call is the callback used when
 * results are streams and must be flatmapped.
 */
namespace PHPTyper.Closures7 {
[System.Serializable]
public class AmbMatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
// Clause 3 matcher: only an argument list of exactly one element matches. That element is bound to
// Other, and the new frame must then pass the IsSame guard in ContinueWithMatch. An empty list or
// a longer one yields the empty stream.
if ((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
return ContinueWithMatch(
BindExpression
(exp.car,frame,env,globals)
,env,globals);
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}





/// <summary>
/// Turns a candidate frame into zero or more copies of itself, depending on what the IsSame guard
/// returns. If the matcher already failed, the guard is skipped.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ContinueWithMatch(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){if (matchresult==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else
{Zenletia.Kablok.Runtime.evaluator.streams.Flowable outcome;
// The guard runs in the environment extended by the candidate frame, so it sees Other.
outcome=ApplyBoundProcedure
(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult),globals);
// A single non-FALSE answer keeps the frame, and a single FALSE drops it. With several answers,
// call label 0 maps each one. For example, answers (FALSE, TRUE) give a stream holding the frame
// once.
if (outcome==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
outcome=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if (outcome.isSingletonStream())
if (outcome!=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
outcome=matchresult;
else
outcome=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else
outcome=outcome.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,
new object[]{matchresult}));
return outcome;}}





/// <summary>
/// Guard for clause 3: calls the procedure bound to IsSame with a one-element list holding the
/// value of Other.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyBoundProcedure(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){return env.lookupVariable(SymbolConstants.IsSame).apply(
env.lookupVariable(SymbolConstants.Other).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
,null,globals);}





/// <summary>
/// Builds the clause 3 frame by adding the binding Other = exp to cframe. The frame is returned as
/// a Flowable for ContinueWithMatch.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Other,exp));return cframe;}





/// <summary>
/// Clause 3 body: gets a callable from MUtils.the_sexecuting with the Add symbol and the value of
/// Self. It then applies that callable to a one-element list holding Other.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteRemaining(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.Add,env.lookupVariable(SymbolConstants.Self)).apply(
env.lookupVariable(SymbolConstants.Other).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
,null,globals);}





/// <summary>
/// Clause 2 matcher: needs exactly one argument that AMHelper.isType accepts for VbType. On
/// success, that argument is bound to Other.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if ((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
{if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolConstants.VbType,exp.car,env,globals))
frame=frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Other,exp.car));
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
// The frame is returned directly. apply reads it back through getHead().
return frame;}else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}





/// <summary>
/// Clause 2 body: applies the value of PlusKeyword to the list (Self Other). It passes that result
/// to MUtils.the_sexecuting with Flat, then applies the returned callable to an empty list.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessTypedItem(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.Flat,env.lookupVariable(SymbolConstants.PlusKeyword).apply(
env.lookupVariable(SymbolConstants.Self).crossCons(env.lookupVariable(SymbolConstants.Other).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
,null,globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
,null,globals);}





/// <summary>
/// Clause 1 matcher: needs exactly one argument but binds nothing. Success is an empty PairFrame,
/// so the body sees only the captured environment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if ((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
return frame;else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}





/// <summary>
/// Clause 1 body: the result is simply the value of Self.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnBoundValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){return env.lookupVariable(SymbolConstants.Self);}





/// <summary>
/// Clause 0 matcher: needs exactly one argument that AMHelper.isType accepts for Tid. On success,
/// that argument is bound to M, not to Other.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if ((exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&(exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
{if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolConstants.Tid,exp.car,env,globals))
frame=frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.M,exp.car));
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return frame;}else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}





/// <summary>
/// Clause 0 body, innermost first: TheArgs is applied to (M) and the result is crossAppended with
/// nil. The value of MyConstructor is applied to nil, and that result is applied to the list. The
/// outcome is wrapped by the_sexecuting with Flat and applied to an empty list.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateOperandSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.Flat,env.lookupVariable(SymbolConstants.MyConstructor).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
,null,globals).apply(env.lookupVariable(SymbolConstants.TheArgs).apply(env.lookupVariable(SymbolConstants.M).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
,null,globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
,null,globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
,null,globals);}





/// <summary>
/// Stream callback. Label 0 filters guard answers for ContinueWithMatch, with state[0] holding the
/// candidate frame. Label 1 runs the clause 3 body for one matched frame, with state[0] holding the
/// Globals.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label,object[] state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
// Any value other than Globals.FALSE counts as true and yields the saved frame.
switch (label){case 0:if (arg!=Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
result=(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)state[0];
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
// Each streamed element's head is taken as a frame and adjoined to the closure's environment
// before the body runs.
break;case 1:Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
result=ExecuteRemaining(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
break;}
return result;}
/// <summary>
/// Selects the clause that apply runs, from 0 to 3.
/// </summary>
private int closureid=0;
public AmbMatchClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env){closureid=cid;}

/// <summary>
/// exp acts as the call mode. When it is CallXOperator, clause 3 results are streamed and a failed
/// match gives the empty stream. Otherwise only the first frame is used.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable orand=null;
// The matcher's result can be a stream of frames, because ContinueWithMatch may flatmap.
switch (closureid){case 3:orand=MatchSingleArgument(args,env,globals);
if (orand!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
if (exp!=SymbolConstants.CallXOperator)
result=ExecuteRemaining(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)orand.getHead()),globals);
else
result=orand.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1,
new object[]{globals}));
// Clauses 2, 1 and 0 produce at most one frame, so only the head is used.
break;case 2:orand=MatchTypedArgument(args,env,globals);
if (orand!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
result=ProcessTypedItem(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)orand.getHead()),globals);
break;case 1:orand=MatchEmptyArgument(args,env,globals);
if (orand!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
result=ReturnBoundValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)orand.getHead()),globals);
break;case 0:orand=MatchTypedOperand(args,env,globals);
if (orand!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
result=EvaluateOperandSequence(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)orand.getHead()),globals);
break;}
// Fallback when the matcher fails. CallXOperator mode yields the empty stream. A symbol passed as
// exp is returned unchanged. Any other exp raises OutOfTheLanguageException. For example, clause 3
// with args (a b) and a symbol exp returns that symbol.
if (orand==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
if (exp==SymbolConstants.CallXOperator)
result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
result=exp;
else
throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
return result;}}}
