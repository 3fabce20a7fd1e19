/*
 * Implements a closure whose closureid picks one of three bodies. With no arguments, one body
 * returns what BooleanType yields, and another runs a global-definition test and may record a
 * renamed constant. With exactly one argument, the third body normalizes the constant's
 * identifiers, registers it or logs a conflict, and appends a public const field declaration to
 * ScriptSegment. Each test result is streamed into an ifinternalfunction whose two labels name
 * cases of ifmethod, so the branch bodies live there. All data is shared through environment
 * variables such as ConstantId, UConstantId, ScriptSegment and ConstantsRenamingCounter, and apply
 * checks arity before any body runs.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq{
[Serializable]
public class RuleClosure2:ClosureAtom{
/// <summary>
/// Runs the branch named by a label from one of the ifinternalfunction objects built below; a label
/// not listed leaves result null.
/// </summary>
public override Flowable ifmethod(int label,Environment env,Globals globals){
Flowable result=null;
switch(label){
case 1117:
// Label 1117 is paired with 1118 after the CurrentStatement/Self comparison; this branch yields
// whatever PercentTrue returns when called with no arguments.
result=env.lookupVariable(SymbolConstants.PercentTrue).apply(Compound.nil,null,globals);
break;
case 1118:
result=env.lookupVariable(SymbolConstants.PercentTempBlock).apply(Compound.nil,null,globals);
break;
case 1115:
// Records UConstantId in StSymbol as defined, passing the type that GetType derives from
// InitialValue, so it reads the uppercased id made earlier in EvaluateRuleBody.
result=MUtils.the_sexecuting(SymbolConstants.SetConstantAsDefined,env.lookupVariable(SymbolConstants.StSymbol)).apply((env.lookupVariable(SymbolConstants.UConstantId)).crossCons(env.lookupVariable(SymbolConstants.GetType).apply((env.lookupVariable(SymbolConstants.InitialValue)).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);
break;
case 1116:
// Builds a warning from ConstantConflictLog and UConstantId, wraps it as a segment and appends it
// to ScriptSegment, replacing that variable's value.
result=env.setVariable(SymbolConstants.ScriptSegment,env.lookupVariable(SymbolConstants.AppendSegment).apply((env.lookupVariable(SymbolConstants.ScriptSegment)).crossCons(env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.PrintWarning).apply((env.lookupVariable(SymbolConstants.ConstantConflictLog)).crossCons((env.lookupVariable(SymbolConstants.UConstantId)).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals));
break;
case 1113:
// Label 1113 is paired with 1114 after the IsGlobalDefined test; this branch records nothing and
// just yields TRUE.
result=Globals.TRUE;
break;
case 1114:
result=this.AssertFact(env,globals);
break;
}
return result;
}
//********************************************************************
//***** Auxiliary Methods ******
//********************************************************************
public Flowable CheckSingleArgument(Compound exp,Environment env,Globals globals){
// A one-element list gives the empty frame, so the argument itself is not bound; an empty list or
// a list of two or more gives the empty stream, which apply treats as a failed match.
Frame aux=PairFrame.nil;
if( (exp != Compound.nil) && (exp.cdr == Compound.nil) ) {
return aux;
}
return KStream.theEmptyStream;
}
public Flowable EvaluateRuleBody(Environment env,Globals globals){
// ConstantId and InitialValue are overwritten with their string forms, and each stream is forced
// so the new value is in place before the next statement reads it.
env.setVariable(SymbolConstants.ConstantId,env.lookupVariable(SymbolConstants.CharValueToString).apply((env.lookupVariable(SymbolConstants.ConstantId)).crossCons(Compound.nil),null,globals)).forceAllSolutions();
env.setVariable(SymbolConstants.InitialValue,env.lookupVariable(SymbolConstants.CharValueToString).apply((env.lookupVariable(SymbolConstants.InitialValue)).crossCons(Compound.nil),null,globals)).forceAllSolutions();
((Sexp)env.defineVariable(SymbolConstants.UConstantId,env.lookupVariable(SymbolConstants.SecureUpcase).apply((env.lookupVariable(SymbolConstants.ConstantId)).crossCons(Compound.nil),null,globals))).forceAllSolutions();
// UConstantId must already be defined here because both branches of this test use it; the string
// ConstantId, not the uppercased one, is what gets tested.
MUtils.the_sexecuting(SymbolConstants.IsConstantDefined,env.lookupVariable(SymbolConstants.StSymbol)).apply((env.lookupVariable(SymbolConstants.ConstantId)).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(1116,1115,this,env,globals)).forceAllSolutions();
// The field is emitted whichever branch ran above: public const, typed from InitialValue, named by
// RenameIfNeeded from UConstantId, ConstantName and ConstantId, and initialized with InitialValue.
env.setVariable(SymbolConstants.ScriptSegment,env.lookupVariable(SymbolConstants.AppendSegment).apply((env.lookupVariable(SymbolConstants.ScriptSegment)).crossCons(env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.PercentFieldsDecl).apply(env.lookupVariable(SymbolConstants.PercentPublic).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(SymbolConstants.PercentConst).apply(Compound.nil,null,globals).crossCons(env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.GetType).apply((env.lookupVariable(SymbolConstants.InitialValue)).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolConstants.PercentFieldDecl).apply(env.lookupVariable(SymbolConstants.RenameIfNeeded).apply((env.lookupVariable(SymbolConstants.UConstantId)).crossCons((env.lookupVariable(SymbolConstants.ConstantName)).crossCons((env.lookupVariable(SymbolConstants.ConstantId)).crossCons(Compound.nil))),null,globals).crossCons(env.lookupVariable(SymbolConstants.Arrow).apply((env.lookupVariable(SymbolConstants.InitialValue)).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)))),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals)).forceAllSolutions();
// Unlike the earlier steps, this stream is returned unforced, so the caller decides how far it is
// evaluated.
return env.lookupVariable(SymbolConstants.IsEqual).apply((env.lookupVariable(SymbolConstants.CurrentStatement)).crossCons(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(1118,1117,this,env,globals));
}
public Flowable EvaluateAlternative(Environment env,Globals globals){
env.setVariable(SymbolConstants.ConstantId,env.lookupVariable(SymbolConstants.CharValueToString).apply((env.lookupVariable(SymbolConstants.ConstantId)).crossCons(Compound.nil),null,globals)).forceAllSolutions();
env.setVariable(SymbolConstants.InitialValue,env.lookupVariable(SymbolConstants.CharValueToString).apply((env.lookupVariable(SymbolConstants.InitialValue)).crossCons(Compound.nil),null,globals)).forceAllSolutions();
((Sexp)env.defineVariable(SymbolConstants.UConstantId,env.lookupVariable(SymbolConstants.SecureUpcase).apply((env.lookupVariable(SymbolConstants.ConstantId)).crossCons(Compound.nil),null,globals))).forceAllSolutions();
// Repeats the three normalization steps of EvaluateRuleBody, then tests the string ConstantId
// against IsGlobalDefined and branches to labels 1114 or 1113.
return MUtils.the_sexecuting(SymbolConstants.IsGlobalDefined,env.lookupVariable(SymbolConstants.StSymbol)).apply((env.lookupVariable(SymbolConstants.ConstantId)).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(1114,1113,this,env,globals));
}
public Flowable AssertFact(Environment env,Globals globals){
// Stores in RenamingTable, under the pair of UConstantId and ConstantName, the id with the counter
// appended; for example, UConstantId "FOO" and a counter of 3 give "FOO3".
env.lookupVariable(SymbolConstants.PutHash).apply((env.lookupVariable(SymbolConstants.ExpressionPair).apply((env.lookupVariable(SymbolConstants.UConstantId)).crossCons((env.lookupVariable(SymbolConstants.ConstantName)).crossCons(Compound.nil)),null,globals)).crossCons((env.lookupVariable(SymbolConstants.RenamingTable)).crossCons((env.lookupVariable(SymbolConstants.StringAppend).apply((env.lookupVariable(SymbolConstants.UConstantId)).crossCons((env.lookupVariable(SymbolConstants.NumberToString).apply((env.lookupVariable(SymbolConstants.ConstantsRenamingCounter)).crossCons(Compound.nil),null,globals)).crossCons(Compound.nil)),null,globals)).crossCons(Compound.nil))),null,globals).forceAllSolutions();
// The counter is advanced only after the name is stored, so the next renamed constant gets a
// different suffix.
return env.setVariable(SymbolConstants.ConstantsRenamingCounter,env.lookupVariable(SymbolConstants.Plus).apply((env.lookupVariable(SymbolConstants.ConstantsRenamingCounter)).crossCons(((Sexp)Markers.z111327).crossCons(Compound.nil)),null,globals));
}
public Flowable InvokeRoot(Environment env,Globals globals){
return env.lookupVariable(SymbolConstants.BooleanType).apply(Compound.nil,null,globals);
}
/// <summary>
/// Chosen at construction and read only by apply to select a body.
/// </summary>
private int closureid=0;
public RuleClosure2(int cid, Environment env,Globals globals):base(env){
closureid = cid;
}
//********************************************************************
//***** End Auxiliary Methods ******
//********************************************************************
//********************************************************************
//***** Closure Apply Method ******
//********************************************************************
public override Flowable apply(Compound args, Flowable exp,Globals globals)
{
Flowable result = null;
Flowable argsEnv = null;
// Every successful match adjoins the empty frame to the captured environment, so the bodies read
// only variables that already exist there.
switch ( closureid ){
case 2:
//All Alternatives
argsEnv = this.CheckSingleArgument(args,env,globals);
// A failed one-argument check skips the body and falls through to the mismatch handling below.
if(argsEnv != KStream.theEmptyStream)
result = this.EvaluateRuleBody(env.adjoin((Frame)argsEnv.getHead()), globals);
break;
case 1:
//All Alternatives
if( args == Compound.nil) {
argsEnv = PairFrame.nil;
// Only this body and InvokeRoot run with no arguments; any argument makes the call a mismatch.
result = this.EvaluateAlternative(env.adjoin((Frame)argsEnv.getHead()), globals);
}
else
argsEnv = KStream.theEmptyStream;
break;
case 0:
//All Alternatives
if( args == Compound.nil) {
argsEnv = PairFrame.nil;
result = this.InvokeRoot(env.adjoin((Frame)argsEnv.getHead()), globals);
}
else
argsEnv = KStream.theEmptyStream;
break;
}
// On an arity mismatch, a call made through CallXOperator quietly yields no solutions, a symbol
// expression is returned unchanged, and any other expression raises OutOfTheLanguageException.
if(argsEnv==KStream.theEmptyStream) {
if (exp == SymbolConstants.CallXOperator)
return KStream.theEmptyStream;
else if (exp is SymbolAtom)
return exp;
else throw new OutOfTheLanguageException(exp);
}
return result;
}
//********************************************************************
//***** End Closure Apply Method ******
//********************************************************************
}
}
