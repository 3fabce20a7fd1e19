/*
 * Builds a translated while form from a shared environment of named variables, plus two related
 * services chosen by closure id: a type result for one scope argument, and a text description.
 * Translation saves the flow-control state, lets a statements-control object rewrite the condition
 * into a block, splits that block around the condition, and moves any statements after the
 * condition into the loop body. The state is then restored. Matching helpers return either a frame
 * of bindings or the empty stream. Deferred matching and branch steps resume through call and
 * ifmethod by numeric label.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
/// <summary>
/// Closure whose behaviour is fixed by closureid; everything it reads and writes lives in the
/// environment given to the base class and in frames adjoined to it for each call.
/// </summary>
[System.Serializable]
public class IndexedBuiltinProcedure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
/// <summary>
/// Branch bodies picked by label from ifinternalfunction continuations made in SimplifyResult and
/// ResolveType; each continuation gets a pair of labels and the test result picks which body runs,
/// while an unlisted label yields null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable cse_result_0 = null;
switch (label)
{
// Puts the condition's post-statements in front of the single body statement inside one SeqMarker
// form: with ConditionPoststats [p1,p2] and body s this gives while(Exp, seq(p1,p2,s),
// EmbeddedComments).
case 1359:
cse_result_0 = env.lookupVariable(TranslatorSymbols.WhileKeyword).apply(
							env.lookupVariable(
								TranslatorSymbols.Exp).crossCons(
								env.lookupVariable(
									TranslatorSymbols.SeqMarker).apply(
									env.lookupVariable(
										TranslatorSymbols.ConditionPoststats).crossAppend(
										env.lookupVariable(
											TranslatorSymbols.OneStatement).crossCons(
											Compound.nil)),
									(Flowable)null,
									globals).crossCons(
									env.lookupVariable(
										TranslatorSymbols.EmbeddedComments).crossCons(
										Compound.nil))),
							(Flowable)null,
							globals);
break;
// Rebuilds the matched while form from its three bound parts without change.
case 1360:
cse_result_0 = env.lookupVariable(TranslatorSymbols.WhileKeyword).apply(
							env.lookupVariable(
								TranslatorSymbols.Exp).crossCons(
								env.lookupVariable(
									TranslatorSymbols.OneStatement).crossCons(
									env.lookupVariable(
										TranslatorSymbols.EmbeddedComments).crossCons(
										Compound.nil))),
							(Flowable)null,
							globals);
break;
// Constant branch of the second choice in ResolveType; it yields TRUE without computing a
// condition type.
case 1357:
cse_result_0 = Globals.TRUE;
break;
// Branch of the second choice in ResolveType that defines ConditionType and returns its Joint
// check against the boolean type.
case 1358:
cse_result_0 = this.ForceConditionType(env,globals);
break;
case 1355:
cse_result_0 = Globals.TRUE;
break;
case 1356:
cse_result_0 = Globals.FALSE;
break;
}
return cse_result_0;
}

/// <summary>
/// Accepts exactly one argument and binds it to Tl; zero or several arguments give the empty
/// stream, which apply treats as a failed match.
/// </summary>
public Flowable MatchApplyArguments(Compound exp,Environment env,Globals globals)
{
Frame cframe = PairFrame.nil;

if(exp!=Compound.nil && exp.cdr==Compound.nil)
{
cframe = cframe.addBinding(new Binding(TranslatorSymbols.Tl,(Flowable)(exp.car)));
return cframe;
}
else
return KStream.theEmptyStream;
}

/// <summary>
/// Runs as a fixed sequence of side effects on env, each forced by forceAllSolutions so it happens
/// at once rather than lazily. CurrentIterativeStructure is saved in OldIterativeStructure and
/// restored at the end. InsideFlowControlStatement is saved in OldInsideFlowControlStatement and
/// restored. FlowControlStatsStack gets a push and a matching pop. Together these let nested loops
/// see their own values and give the outer ones back afterwards.
/// </summary>
public Flowable TranslateWhile(Environment env,Globals globals)
{
((Sexp)env.defineVariable(TranslatorSymbols.OldIterativeStructure,env.lookupVariable(TranslatorSymbols.CurrentIterativeStructure))).forceAllSolutions();
// Makes this closure the current iterative structure for everything translated while the loop is
// being built.
env.setVariable(TranslatorSymbols.CurrentIterativeStructure,env.lookupVariable(TranslatorSymbols.Self)).forceAllSolutions();
// Pushes WhileTag onto the front of the flow-control stack; the SegmentRest call near the end pops
// it, so the two must stay paired.
env.setVariable(TranslatorSymbols.FlowControlStatsStack,env.lookupVariable(TranslatorSymbols.ConsSegment).apply(
									((Sexp)RuleLiterals.WhileTag).crossCons(
									env.lookupVariable(
										TranslatorSymbols.FlowControlStatsStack).crossCons(
										Compound.nil)),
									(Flowable)null,
									globals)).forceAllSolutions();
((Sexp)env.defineVariable(TranslatorSymbols.ResultantCondition,(Flowable)(Compound.nil))).forceAllSolutions();
((Sexp)env.defineVariable(TranslatorSymbols.ResultantConditionBlock,(Flowable)(Compound.nil))).forceAllSolutions();
((Sexp)env.defineVariable(TranslatorSymbols.ConditionPoststats,env.lookupVariable(TranslatorSymbols.Segment).apply((Compound)(Compound.nil),(Flowable)null,globals))).forceAllSolutions();
((Sexp)env.defineVariable(TranslatorSymbols.OldInsideFlowControlStatement,env.lookupVariable(TranslatorSymbols.InsideFlowControlStatement))).forceAllSolutions();
// Marks that translation is inside a flow-control statement until the saved flag is put back
// below.
env.setVariable(TranslatorSymbols.InsideFlowControlStatement,(Flowable)(Globals.TRUE)).forceAllSolutions();
// Opens a block in StatementsControl; ApplyChanges and CloseBlock below act on this block, so the
// three calls must keep this order.
MUtils.the_sexecuting(TranslatorSymbols.InitNewBlock,env.lookupVariable(TranslatorSymbols.StatementsControl)).apply((Compound)(Compound.nil),(Flowable)null,globals).forceAllSolutions();
// Forces the loop expression to the boolean type; ProcessConditionBlock later looks for this exact
// value inside the block.
env.setVariable(TranslatorSymbols.ResultantCondition,env.lookupVariable(TranslatorSymbols.ForceType).apply(
								env.lookupVariable(TranslatorSymbols.BooleanToken).apply(
									(Compound)(Compound.nil),
									(Flowable)null,
									globals).crossCons(
									env.lookupVariable(
										TranslatorSymbols.Expression).crossCons(
										Compound.nil)),
								(Flowable)null,
								globals)).forceAllSolutions();
// Lets StatementsControl turn the condition into a block that may carry statements around the
// condition.
env.setVariable(TranslatorSymbols.ResultantConditionBlock,MUtils.the_sexecuting(TranslatorSymbols.ApplyChanges,env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(
													env.lookupVariable(
														TranslatorSymbols.ResultantCondition).crossCons(
														Compound.nil),
													(Flowable)null,
													globals)).forceAllSolutions();
MUtils.the_sexecuting(TranslatorSymbols.CloseBlock,env.lookupVariable(TranslatorSymbols.StatementsControl)).apply((Compound)(Compound.nil),
										(Flowable)null,
										globals).forceAllSolutions();
// Must run after CloseBlock and before SimplifyResult, because it sets ConditionPoststats, which
// SimplifyResult moves into the loop body; if the block does not split, ConditionPoststats stays
// the empty segment defined earlier.
this.ProcessConditionBlock(env,globals).forceAllSolutions();
// Puts the outer flag back before Result is built, so the calls that build Result see the caller's
// value instead of TRUE.
env.setVariable(TranslatorSymbols.InsideFlowControlStatement,env.lookupVariable(TranslatorSymbols.OldInsideFlowControlStatement)).forceAllSolutions();
((Sexp)env.defineVariable(TranslatorSymbols.Result,env.lookupVariable(TranslatorSymbols.WhileKeyword).apply(
								env.lookupVariable(
									TranslatorSymbols.ResultantCondition).crossCons(
									env.lookupVariable(
										TranslatorSymbols.PutBlockStatement).apply(
										env.lookupVariable(
											TranslatorSymbols.Statement).crossCons(
											Compound.nil),
										(Flowable)null,
										globals).crossCons(
										env.lookupVariable(
											TranslatorSymbols.Arrow).apply(
											env.lookupVariable(
												TranslatorSymbols.GetEmbeddedComments).apply(
												(Compound)(Compound.nil),
												(Flowable)null,
												globals).crossCons(
												Compound.nil),
											(Flowable)null,
											globals).crossCons(
											Compound.nil))),
								(Flowable)null,
								globals))).forceAllSolutions();
((Sexp)env.defineVariable(TranslatorSymbols.Result2,this.SimplifyResult(env,globals))).forceAllSolutions();
// Pops the tag pushed at the start by keeping only the rest of the stack.
env.setVariable(TranslatorSymbols.FlowControlStatsStack,env.lookupVariable(TranslatorSymbols.SegmentRest).apply(
										env.lookupVariable(
											TranslatorSymbols.FlowControlStatsStack).crossCons(
											Compound.nil),
										(Flowable)null,
										globals)).forceAllSolutions();
// Restores the outer iterative structure only after SimplifyResult, so the whole rewrite still
// sees this loop as current.
env.setVariable(TranslatorSymbols.CurrentIterativeStructure,env.lookupVariable(TranslatorSymbols.OldIterativeStructure)).forceAllSolutions();
return env.lookupVariable(TranslatorSymbols.Result2);
}

/// <summary>
/// Tries three patterns on the head of Result in order and returns the first that matches. The
/// sequence pattern must come before the three-part pattern, because a while with a seq body also
/// has three parts.
/// </summary>
public Flowable SimplifyResult(Environment env,Globals globals)
{
Sexp expr = env.lookupVariable(TranslatorSymbols.Result).getHead();
Flowable backtrack_cousin = null;
Frame cframe = PairFrame.nil;


// Example: Result while(c, seq(a,b), k) with ConditionPoststats [p] binds S1 to a,b and returns
// while(c, seq(p,a,b), k).
if((backtrack_cousin=MatchWhileSequence(expr, cframe, env, globals))!=KStream.theEmptyStream)
{
env=env.adjoin((Frame)(backtrack_cousin.getHead()));
return env.lookupVariable(TranslatorSymbols.WhileKeyword).apply(
							env.lookupVariable(
								TranslatorSymbols.Exp).crossCons(
								env.lookupVariable(
									TranslatorSymbols.SeqMarker).apply(
									env.lookupVariable(
										TranslatorSymbols.ConditionPoststats).crossAppend(
										env.lookupVariable(
											TranslatorSymbols.S1).crossAppend(
											Compound.nil)),
									(Flowable)null,
									globals).crossCons(
									env.lookupVariable(
										TranslatorSymbols.EmbeddedComments).crossCons(
										Compound.nil))),
							(Flowable)null,
							globals);
} else if((backtrack_cousin=MatchWhileStatement(expr, cframe, env, globals))!=KStream.theEmptyStream)
{
env=env.adjoin((Frame)(backtrack_cousin.getHead()));
// Reached for a three-part while whose body is not a sequence. Whether ConditionPoststats is empty
// decides between label 1360, which keeps the form, and label 1359, which wraps post-statements
// and body in a new sequence.
return env.lookupVariable(TranslatorSymbols.IsEmptySegment).apply(
													env.lookupVariable(
														TranslatorSymbols.ConditionPoststats).crossCons(
														Compound.nil),
													(Flowable)null,
													globals).flatmap(new ifinternalfunction(1360,1359,this,env,globals));
} else if((backtrack_cousin=this.BindResultFallback(expr, cframe, env, globals))!=KStream.theEmptyStream)
{
env=env.adjoin((Frame)(backtrack_cousin.getHead()));
// The catch-all binds X to the whole expression, so a Result matching neither pattern comes back
// unchanged.
return env.lookupVariable(TranslatorSymbols.X); // Backtrackable goal is succesful
} else
{
return Globals.FALSE; // Backtrackable goal finished while didn't succeed.
}
}

/// <summary>
/// Catch-all match: binds X to expr and returns the frame instead of the empty stream.
/// </summary>
public Flowable BindResultFallback(Sexp expr,Frame cframe,Environment env,Globals globals)
{
cframe = cframe.addBinding(new Binding(TranslatorSymbols.X,(Flowable)expr));
return cframe;
}

/// <summary>
/// Succeeds only when wfeFunctorCheckExpression finds exp headed by WhileKeyword; then the
/// arguments after the head are matched.
/// </summary>
public Flowable MatchWhileStatement(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.WhileKeyword))!=null)
return MatchWhileStatementArgs(((Compound)exp).cdr,cframe,env,globals);
return KStream.theEmptyStream;
}

public Flowable MatchWhileStatementArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
// Requires exactly three arguments, bound in order to Exp, OneStatement and EmbeddedComments.
if(exp.Length()==3)
{
cframe = cframe.addBinding(new Binding(TranslatorSymbols.Exp,(Flowable)(exp.car)));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(TranslatorSymbols.OneStatement,(Flowable)(exp.car)));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(TranslatorSymbols.EmbeddedComments,(Flowable)(exp.car)));
exp = exp.cdr;
return cframe;
}
return KStream.theEmptyStream;
}

public Flowable MatchWhileSequence(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.WhileKeyword))!=null)
return MatchWhileSequenceArgs(((Compound)exp).cdr,cframe,env,globals);
return KStream.theEmptyStream;
}

/// <summary>
/// Binds the first argument to Exp and needs a second one in SeqMarker form. Call label 3 then
/// accepts exactly one remaining argument, so only three-argument forms match.
/// </summary>
public Flowable MatchWhileSequenceArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp!=Compound.nil)
{
cframe = cframe.addBinding(new Binding(TranslatorSymbols.Exp,(Flowable)(exp.car)));
exp = exp.cdr;
}
else
return KStream.theEmptyStream;
if(exp!=Compound.nil)
{
// For each frame the sequence match yields, flatmap runs call label 3 on the arguments after the
// sequence.
return this.MatchSequence(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,3,exp.cdr,env,globals));
}
else
return KStream.theEmptyStream;
}

/// <summary>
/// Accepts exactly one remaining element and binds it to EmbeddedComments.
/// </summary>
public Flowable MatchCommentsArg(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp!=Compound.nil && exp.cdr==Compound.nil)
{
cframe = cframe.addBinding(new Binding(TranslatorSymbols.EmbeddedComments,(Flowable)(exp.car)));
return cframe;
}
else
return KStream.theEmptyStream;
}

public Flowable MatchSequence(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.SeqMarker))!=null)
return MatchSequenceArgs(((Compound)exp).cdr,cframe,env,globals);
return KStream.theEmptyStream;
}

public Flowable MatchSequenceArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
return this.BindS1Segment(exp,exp,cframe,env,globals);
}

public Flowable BindS1Segment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
// S1 covers exp up to the end of the list, so every SeqMarker argument is captured in one segment.
cframe = cframe.addBinding(new Binding(TranslatorSymbols.S1,(Flowable)(new SegmentAtom(((Compound)exp),Compound.nil))));
return cframe;
}

/// <summary>
/// Splits ResultantConditionBlock when it is a TempBlockMarker form holding an element equal to
/// ResultantCondition. Other blocks fall through to X. TranslateWhile discards the value either way
/// and keeps only the effects on env.
/// </summary>
public Flowable ProcessConditionBlock(Environment env,Globals globals)
{
Sexp expr = env.lookupVariable(TranslatorSymbols.ResultantConditionBlock).getHead();
Flowable backtrack_cousin = null;
Frame cframe = PairFrame.nil;


if((backtrack_cousin=MatchTempBlock(expr, cframe, env, globals))!=KStream.theEmptyStream)
{
// Only the head frame is adjoined, so just the first split found, the one with the shortest
// PreStats, is used.
env=env.adjoin((Frame)(backtrack_cousin.getHead()));
return AddConditionPreStats(env, globals);
} else if((backtrack_cousin=BindBlockFallback(expr, cframe, env, globals))!=KStream.theEmptyStream)
{
env=env.adjoin((Frame)(backtrack_cousin.getHead()));
return env.lookupVariable(TranslatorSymbols.X); // Backtrackable goal is succesful
} else
{
return Globals.FALSE; // Backtrackable goal finished while didn't succeed.
}
}

public Flowable BindBlockFallback(Sexp expr,Frame cframe,Environment env,Globals globals)
{
cframe = cframe.addBinding(new Binding(TranslatorSymbols.X,(Flowable)expr));
return cframe;
}

/// <summary>
/// Hands the PreStats elements to StatementsControl through AddPreStats, then stores PostStats in
/// ConditionPoststats for SimplifyResult.
/// </summary>
public Flowable AddConditionPreStats(Environment env,Globals globals)
{
MUtils.the_sexecuting(TranslatorSymbols.AddPreStats,env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(
								env.lookupVariable(
									TranslatorSymbols.PreStats).crossAppend(
									Compound.nil),
								(Flowable)null,
								globals).forceAllSolutions();
return env.setVariable(TranslatorSymbols.ConditionPoststats,env.lookupVariable(TranslatorSymbols.PostStats));
}

public Flowable MatchTempBlock(Sexp exp,Frame cframe,Environment env,Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.TempBlockMarker))!=null)
return MatchTempBlockArgs(((Compound)exp).cdr,cframe,env,globals);
return KStream.theEmptyStream;
}

public Flowable MatchTempBlockArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
return this.MatchPreStatsSegment(exp,exp,cframe,env,globals);
}

/// <summary>
/// PreStats is a SegmentAtom from iseg up to exp, empty at first. The loop widens it one element at
/// a time with setEnd, which changes the object already bound in cframe. Each step tests the
/// element at the current position as the condition. Example: for elements [a,c,b] where only c
/// equals ResultantCondition, a fails, PreStats becomes [a], then c matches and PostStats is [b].
/// </summary>
public Flowable MatchPreStatsSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
Frame final_cframe = cframe;
Flowable backtrack_cousin = null;

SegmentAtom iseg0 = new SegmentAtom(iseg,exp);
cframe = cframe.addBinding(new Binding(TranslatorSymbols.PreStats,(Flowable)iseg0));
for(;exp!=Compound.nil;exp=exp.cdr,iseg0.setEnd(exp))
{
if((backtrack_cousin=MatchConditionStatement(exp,cframe,env,globals))!=KStream.theEmptyStream)
{
// Returns the first match at once, interleaved with a promise for call label 2. That label
// restarts the search one element later from the original frame, so a later equal element can give
// another split.
return backtrack_cousin.interleave(new GenericPromise(this,2,exp,iseg,final_cframe,env,globals));
}
}
// After the loop exp is nil, so this yields the empty stream when no element matched.
return MatchConditionStatement(exp,cframe,env,globals);
}

/// <summary>
/// Binds X to the first element, keeps the frame only if that element equals ResultantCondition,
/// then binds PostStats to the elements after it through call label 1.
/// </summary>
public Flowable MatchConditionStatement(Compound exp,Frame cframe,Environment env,Globals globals)
{
if(exp!=Compound.nil)
{
return FilterConditionMatch(this.BindCandidate(exp.car,cframe,env,globals),env,globals).flatmap(new GenericInternalFunction(this,1,exp.cdr,env,globals));
}
else
return KStream.theEmptyStream;
}

public Flowable MatchPostStatsArgs(Compound exp,Frame cframe,Environment env,Globals globals)
{
return this.BindPostStatsSegment(exp,exp,cframe,env,globals);
}

public Flowable BindPostStatsSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
cframe = cframe.addBinding(new Binding(TranslatorSymbols.PostStats,(Flowable)(new SegmentAtom(((Compound)exp),Compound.nil))));
return cframe;
}

/// <summary>
/// Keeps matchresult when IsResultantCondition, evaluated with matchresult's bindings, gives
/// something other than FALSE. A single result is checked directly. A stream of several results
/// goes through call label 0, which repeats matchresult for each non-FALSE result.
/// </summary>
public Flowable FilterConditionMatch(Flowable matchresult,Environment env,Globals globals)
{
if(matchresult==KStream.theEmptyStream) return KStream.theEmptyStream;
Flowable result = null;
result=IsResultantCondition(env.adjoin((Frame)matchresult),globals);
if(result==KStream.theEmptyStream)
result=KStream.theEmptyStream;
else if(result.isSingletonStream())
if(result!=Globals.FALSE) result=matchresult;
else result=KStream.theEmptyStream;
else result=result.flatmap(new GenericInternalFunction(this,0,matchresult));
return result;
}

/// <summary>
/// Compares X with ResultantCondition using the IsEqual procedure found in the environment.
/// </summary>
public Flowable IsResultantCondition(Environment env,Globals globals)
{
return env.lookupVariable(TranslatorSymbols.IsEqual).apply(
								env.lookupVariable(
									TranslatorSymbols.X).crossCons(
									env.lookupVariable(
										TranslatorSymbols.ResultantCondition).crossCons(
										Compound.nil)),
								(Flowable)null,
								globals);
}

public Flowable BindCandidate(Sexp exp,Frame cframe,Environment env,Globals globals)
{
cframe = cframe.addBinding(new Binding(TranslatorSymbols.X,(Flowable)exp));
return cframe;
}

/// <summary>
/// Accepts exactly one argument and only when AMHelper reports it of type Scope; it is bound to Sco
/// for ResolveType and ForceConditionType.
/// </summary>
public Flowable MatchScopeArgument(Compound exp,Environment env,Globals globals)
{
Frame cframe = PairFrame.nil;

if(exp!=Compound.nil && exp.cdr==Compound.nil)
{
if(AMHelper.isType(TranslatorSymbols.Scope,(Flowable)(exp.car),env,globals))
cframe = cframe.addBinding(new Binding(TranslatorSymbols.Sco,(Flowable)(exp.car)));
else
return KStream.theEmptyStream;
return cframe;
}
else
return KStream.theEmptyStream;
}

/// <summary>
/// Returns ReturnKeyword applied to MyType, which is set just before to NullType's result; the
/// earlier steps are forced only for their effects.
/// </summary>
public Flowable ResolveType(Environment env,Globals globals)
{
// The literal test picks label 1355 or 1356, and that truth value picks 1357 or 1358, so
// ForceConditionType runs on only one branch of the second choice.
this.IsLiteralExpression(env,globals).flatmap(new ifinternalfunction(1356,1355,this,env,globals)).flatmap(new ifinternalfunction(1358,1357,this,env,globals)).forceAllSolutions();
// Calls ToTypeCache on Statement with the scope; the result is dropped after forcing.
env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(
							env.lookupVariable(
								TranslatorSymbols.Statement).crossCons(
								env.lookupVariable(
									TranslatorSymbols.Sco).crossCons(
									Compound.nil)),
							(Flowable)null,
							globals).forceAllSolutions();
env.setVariable(TranslatorSymbols.MyType,env.lookupVariable(TranslatorSymbols.NullType).apply((Compound)(Compound.nil),(Flowable)null,globals)).forceAllSolutions();
return env.lookupVariable(TranslatorSymbols.ReturnKeyword).apply(
									env.lookupVariable(
										TranslatorSymbols.MyType).crossCons(
										Compound.nil),
									(Flowable)null,
									globals);
}

/// <summary>
/// Tests the head of Expression against the TLiteral type and returns TRUE or FALSE rather than a
/// frame, so it can feed ifinternalfunction directly.
/// </summary>
public Flowable IsLiteralExpression(Environment env,Globals globals)
{
Sexp expr = env.lookupVariable(TranslatorSymbols.Expression).getHead();
Flowable backtrack_cousin = null;
Frame cframe = PairFrame.nil;


if((backtrack_cousin=MatchLiteralType(expr, cframe, env, globals))!=KStream.theEmptyStream)
return Globals.TRUE; // Backtrackable goal is succesful
else
{
backtrack_cousin=PairFrame.nil;
return Globals.FALSE; // Backtrackable goal finished while didn't succeed.
}
}

public Flowable MatchLiteralType(Sexp expr,Frame cframe,Environment env,Globals globals)
{
if(!AMHelper.isType(TranslatorSymbols.TLiteral,expr,env,globals)) return KStream.theEmptyStream;
return cframe;
}

/// <summary>
/// Defines ConditionType as ToTypeCache's result for Expression in scope Sco, then sends Joint to
/// that type with the boolean type as argument.
/// </summary>
public Flowable ForceConditionType(Environment env,Globals globals)
{
((Sexp)env.defineVariable(TranslatorSymbols.ConditionType,env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(
										env.lookupVariable(
											TranslatorSymbols.Expression).crossCons(
											env.lookupVariable(
												TranslatorSymbols.Sco).crossCons(
												Compound.nil)),
										(Flowable)null,
										globals))).forceAllSolutions();
return MUtils.the_sexecuting(TranslatorSymbols.Joint,env.lookupVariable(TranslatorSymbols.ConditionType)).apply(
							env.lookupVariable(
								TranslatorSymbols.BooleanType).apply(
								(Compound)(Compound.nil),
								(Flowable)null,
								globals).crossCons(
								Compound.nil),
							(Flowable)null,
							globals);
}

/// <summary>
/// Joins WhileCaption, the string form of Expression, Newline and the string form of Statement
/// through StringAppend.
/// </summary>
public Flowable Describe(Environment env,Globals globals)
{
return env.lookupVariable(TranslatorSymbols.StringAppend).apply(
							((Sexp)RuleLiterals.WhileCaption).crossCons(
							   env.lookupVariable(
								   TranslatorSymbols.ToStringMarker).apply(
								   env.lookupVariable(
									   TranslatorSymbols.Expression).crossCons(
									   Compound.nil),
								   (Flowable)null,
								   globals).crossCons(
								   env.lookupVariable(
									   TranslatorSymbols.Newline).crossCons(
									   env.lookupVariable(
										   TranslatorSymbols.ToStringMarker).apply(
										   env.lookupVariable(
											   TranslatorSymbols.Statement).crossCons(
											   Compound.nil),
										   (Flowable)null,
										   globals).crossCons(
										   Compound.nil)))),
							(Flowable)null,
							globals);
}
/// <summary>
/// Resumes deferred steps by label. state holds the values captured after the label when the
/// GenericInternalFunction or GenericPromise was made, and arg is the value produced by the step
/// before.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg)
{
Flowable cse_result_1 = null;
switch (label)
{
// Filter step for FilterConditionMatch: passes the stored frame on for a non-FALSE result and
// drops it for FALSE.
case 0:
if(arg!=Globals.FALSE) cse_result_1=(Flowable)state[0]; else return KStream.theEmptyStream;
break;
case 1:
return this.MatchPostStatsArgs((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
// Continues the PreStats search one element past the position that matched, keeping the full list
// and the frame from before PreStats was bound.
case 2:
return this.MatchPreStatsSegment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
case 3:
return this.MatchCommentsArg((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
}
return cse_result_1;
}

/// <summary>
/// Set by the constructor and read by apply: 0 selects Describe, 1 ResolveType, 2 TranslateWhile.
/// </summary>
int closureid = 0;
public IndexedBuiltinProcedure(int cid, Environment env, Globals globals):base(env)
{
closureid = cid;
}
/// <summary>
/// Matches args for the selected behaviour and runs it in env adjoined with the head of the
/// resulting frame.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable cse_result_1 = null;
Flowable frame = null;
switch (closureid)
{
case 2:
if((frame=this.MatchApplyArguments(args,env,globals))!=KStream.theEmptyStream){
cse_result_1 = this.TranslateWhile(env.adjoin((Frame)(frame.getHead())), globals);
}
break;
case 1:
if((frame=this.MatchScopeArgument(args,env,globals))!=KStream.theEmptyStream){
cse_result_1 = this.ResolveType(env.adjoin((Frame)(frame.getHead())), globals);
}
break;
// Describe takes no arguments; any argument makes the match fail.
case 0:
if(args==Compound.nil){
frame=PairFrame.nil;
cse_result_1 = this.Describe(env.adjoin((Frame)(frame.getHead())), globals);
}
else
frame=KStream.theEmptyStream;
break;
}
// On a failed match the result depends on exp: the empty stream for CallXOperator, exp itself for
// any other symbol, and OutOfTheLanguageException otherwise, including when exp is null.
if(frame==KStream.theEmptyStream)
if(exp==TranslatorSymbols.CallXOperator) cse_result_1=KStream.theEmptyStream; 
else if(exp is SymbolAtom) cse_result_1=(Flowable)exp;
else throw new OutOfTheLanguageException(exp);
return cse_result_1;
}
}
}
