/*
 * Sets up a type constructor whose body fills an environment with variables and closures, plus two
 * closure classes whose bodies are picked by an integer id. RuleTypeConstructor.execbody defines
 * TypeKeyword, TSelf and MyType and binds GetExpType, Myself, Clone and TostringName to
 * RelationClosure instances with ids 0 to 3, so each name reaches a different body through apply's
 * switch. A closure's apply first matches its argument list into a frame, then runs the body in
 * the closure's environment extended by that frame. Bodies that branch pass two labels to
 * ifinternalfunction, which calls back into ifmethod. The closures share state only through
 * environment variables such as TypeKeyword, TSelf, LeftSide and RightSide, so those must be
 * defined before the bodies that read or set them run.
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
using p=Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
/// <summary>
/// A closure whose behaviour is picked by closureid: 0 tests TypeKeyword and either returns it or
/// computes and stores it, 1 stores its one argument in TSelf, 2 reads TSelf, and 3 builds a text
/// from LeftSide and RightSide.
/// </summary>
[Serializable()]
public class RelationClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom 
{
/// <summary>
/// Runs the branch bodies that CollectMatchingClauses hands to ifinternalfunction; a label not
/// handled here returns null.
/// </summary>
public override  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = (default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable));

switch (label)
{
case 809:
 // Branch 809 returns the stored TypeKeyword unchanged.
 result = ((env.lookupVariable(KnownSymbols.TypeKeyword)));  break;
case 810:
 // Branch 810 calls CalcType with no arguments and stores that value in TypeKeyword; the branch
 // yields whatever setVariable returns.
 result = ((env.setVariable(KnownSymbols.TypeKeyword, ((env.lookupVariable(KnownSymbols.CalcType).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)), globals))))));  break;
}

return result;
}

/// <summary>
/// Passes a seven-element list to StringAppend: OpenParenSpaced, the tostring* form of LeftSide,
/// NotEqualOp, SpaceText, the tostring* form of RightSide, EmptyString and CloseParenSpaced, in
/// that order. The list ends in nil, so reordering the crossCons chain reorders the output.
/// LeftSide and RightSide must be visible in env; they are the names RuleTypeConstructor.match
/// binds.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandCombinedGoal(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return env.lookupVariable(KnownSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.OpenParenSpaced).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.NotEqualOp).crossCons(
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.SpaceText).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.EmptyString).crossCons(
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.CloseParenSpaced).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals);
}

/// <summary>
/// Body for closure id 2. TSelf starts as nil in DefineAppendRules and is replaced by
/// StoreBoundValue.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return env.lookupVariable(KnownSymbols.TSelf);
}

/// <summary>
/// Pattern for closure id 1: accepts exactly one argument and binds it to Me in a fresh frame. An
/// empty list, or a list of two or more, yields theEmptyStream, which apply treats as a failed
/// match. For example, args (x) gives a frame with Me = x; args (x y) fails.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Me, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
return f; }

return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Body for closure id 1: copies the matched Me into TSelf, so a later Clone call (id 2) reads it.
/// DefineAuxiliaryRules relies on this when it calls Myself with Self.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreBoundValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
}

/// <summary>
/// Body for closure id 0: asks NullQuestion about TypeKeyword and flatmaps the answer into
/// ifinternalfunction with labels 810 and 809. These labels call back into ifmethod, where one
/// branch returns the stored TypeKeyword and the other computes it with CalcType and stores it.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectMatchingClauses(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(810, 809, this, env, globals));
}

/// <summary>
/// Selects which body apply runs; it is set once by the constructor to one of the ids
/// RuleTypeConstructor passes (0 to 3).
/// </summary>
private int closureid = (int)(0);
public RelationClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) :base(env) { this.closureid = cid; }
/// <summary>
/// Matches args against the pattern for closureid, and on success runs the body in env extended by
/// the matched frame. Ids 0, 2 and 3 take no arguments and use an empty PairFrame; id 1 uses
/// BindSingleArgument.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = (default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
Zenletia.Kablok.Runtime.evaluator.streams.Flowable unified = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;

switch (closureid)
{
case 3:
// For these zero-argument bodies, a non-empty argument list is a failed match; setting unified to
// theEmptyStream sends it to the failure handling below.
if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
unified = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
// getHead yields the frame, which adjoin places over the closure's environment for the duration of
// the body.
result = ExpandCombinedGoal(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)unified.getHead()), globals); } else { unified = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
break;
case 2:
if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
unified = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
result = LookupResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)unified.getHead()), globals); } else { unified = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
break;
case 1:
unified = BindSingleArgument(args, env, globals);
// Only a successful match runs the body; otherwise unified is theEmptyStream and the failure
// handling decides the result.
if(unified != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) { result = StoreBoundValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)unified.getHead()), globals); }
break;
case 0:
if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
unified = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
result = CollectMatchingClauses(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)unified.getHead()), globals); } else { unified = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
break;
}

// Failure handling: when exp is CallXOperator the call yields no solutions, when it is a symbol
// the symbol itself is returned, and any other exp raises OutOfTheLanguageException.
if (unified == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
 if(exp==KnownSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
else throw new OutOfTheLanguageException(exp);

return result;
}
}
/// <summary>
/// Type constructor named by DollarNotEqual that binds LeftSide and RightSide from a two-element
/// expression and, in execbody, installs the variables and closures that the RelationClosure bodies
/// use.
/// </summary>
[Serializable()]
public class RuleTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor 
{
/// <summary>
/// Binds functor in env to a new instance; the constructor also binds VjExpression to that same
/// instance, so both names reach one object.
/// </summary>
public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return env.defineVariable(functor, new p.RuleTypeConstructor(env, globals));
}

/// <summary>
/// Order matters: DefineBaseRules defines TypeKeyword before it is set below, and DefineAppendRules
/// defines Myself, TSelf and MyType before DefineAuxiliaryRules calls Myself. Each step's stream is
/// forced with forceAllSolutions so its definitions take effect before the next step reads them.
/// </summary>
public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
DefineBaseRules(env, globals).forceAllSolutions();
 DefineAppendRules(env, globals).forceAllSolutions();
 DefineAuxiliaryRules(env, globals).forceAllSolutions();
// Replaces the nil TypeKeyword from DefineBaseRules with the value DollarBoolean returns when
// called with no arguments; setVariable depends on that earlier definition.
env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.DollarBoolean).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)), globals)).forceAllSolutions();
// Trans gets a PatternClosure3 built with id 1, while ToType in DefineAuxiliaryRules gets one with
// id 0.
env.defineVariable(KnownSymbols.Trans, new p.PatternClosure3(1, env, globals));
}

/// <summary>
/// Must run after DefineAppendRules. Calling Myself (RelationClosure id 1) with Self binds Me to
/// Self's value and stores it in TSelf. The method then binds TostringName to the id-3 closure and
/// returns the unforced definition of ToType, which execbody forces.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAuxiliaryRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.TostringName, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new p.RelationClosure(3, env, globals))).forceAllSolutions();
return env.defineVariable(KnownSymbols.ToType, new p.PatternClosure3(0, env, globals));
}

/// <summary>
/// Defines TSelf and MyType as nil and binds Myself and Clone to the id-1 and id-2 closures, which
/// write and read TSelf. Both closures are built with this same env, where TSelf is defined.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAppendRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
env.defineVariable(KnownSymbols.TSelf, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
 env.defineVariable(KnownSymbols.Myself, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new p.RelationClosure(1, env, globals))).forceAllSolutions();
 env.defineVariable(KnownSymbols.MyType, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
return env.defineVariable(KnownSymbols.Clone, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new p.RelationClosure(2, env, globals)));
}

/// <summary>
/// Defines TypeKeyword as nil and binds GetExpType to the id-0 closure, whose body checks
/// TypeKeyword with NullQuestion.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineBaseRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
env.defineVariable(KnownSymbols.TypeKeyword, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
return env.defineVariable(KnownSymbols.GetExpType, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new p.RelationClosure(0, env, globals)));
}

/// <summary>
/// Accepts only a two-element expression, binding its first element to LeftSide and its second to
/// RightSide; any other length returns theEmptyStream as a failed match. For (a b), the frame holds
/// LeftSide = a and RightSide = b.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

if (exp .Length() == 2) {
f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.LeftSide, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
exp = exp.cdr;
f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.RightSide, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
exp = exp.cdr;
return f; }

return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Names the type DollarNotEqual through the base constructor, records env and globals, sets type
/// to VjExpression and defines VjExpression in e as this instance, so building one has a side
/// effect on e.
/// </summary>
public RuleTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) :base(KnownSymbols.DollarNotEqual)
{ env = e; globals = g; type = KnownSymbols.VjExpression; e.defineVariable(KnownSymbols.VjExpression, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this); }
}
/// <summary>
/// Closure with two bodies chosen by closureid: id 1 accepts only the CSharp symbol, bare or typed,
/// and works from a Casted value; id 0 accepts one Scope-typed argument and converts LeftSide and
/// RightSide under it.
/// </summary>
[Serializable()]
public class TypeCheckClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom 
{
/// <summary>
/// Branch bodies for EnumerateClauses: labels 803 to 808 are passed in pairs to ifinternalfunction
/// and come back here. Unknown labels return null.
/// </summary>
public override  Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = (default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable));

switch (label)
{
case 807:
 // 807 returns the Casted value that EnumerateClauses defined.
 result = ((env.lookupVariable(KnownSymbols.Casted)));  break;
case 808:
 // 808 checks whether GetType of LeftSide equals the value of DollarBoolean(). Labels 804 and 803
 // then either test RightSide the same way or give FALSE, and labels 806 and 805 choose the final
 // body from that answer.
 result = ((env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(env.lookupVariable(KnownSymbols.DollarBoolean).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)), globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(804, 803, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(806, 805, this, env, globals))));  break;
case 805:
 // 805 defers to ComputeCrossProduct, which compares both sides after forcing them to a common
 // type.
 result = ((ComputeCrossProduct(env, globals)));  break;
case 806:
 // 806 builds PercentOr(Arrow(LeftSide), PercentBang(Arrow(RightSide))).
 result = ((env.lookupVariable(KnownSymbols.PercentOr).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(env.lookupVariable(KnownSymbols.PercentBang).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals)));  break;
case 803:
 // 803 gives FALSE without examining RightSide.
 result = ((Zenletia.Kablok.Runtime.evaluator.Globals.FALSE));  break;
case 804:
 // 804 repeats the DollarBoolean type test on RightSide.
 result = ((env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(env.lookupVariable(KnownSymbols.DollarBoolean).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)), globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals)));  break;
}

return result;
}

/// <summary>
/// Pattern for id 1: exactly one argument that is equalp to CSharp, or a typed expression whose
/// expression is equalp to CSharp. A match binds nothing and returns the empty frame; anything
/// else, including no arguments, returns theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
// With the nested ifs, a bare CSharp passes at once, and only an argument that is not CSharp is
// checked for a typed wrapper.
if (!exp.car.equalp(KnownSymbols.CSharp)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(KnownSymbols.CSharp)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return f; }

return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Body for id 1: defines Casted as CastRelationalOperator applied to Self, forcing it so the
/// lookups below see it. It then tests Casted with NullQuestion and branches through labels 808 and
/// 807: one returns Casted, the other runs the type checks on LeftSide and RightSide.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EnumerateClauses(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
env.defineVariable(KnownSymbols.Casted, env.lookupVariable(KnownSymbols.CastRelationalOperator).apply(env.lookupVariable(KnownSymbols.Self).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals)).forceAllSolutions();
return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.Casted).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(808, 807, this, env, globals));
}

/// <summary>
/// Asks TypeExpQuestion for a type from LeftSide and RightSide and stores it in WinnerType. It then
/// applies PercentGreaterEqual to both sides after ForceType has cast each one to WinnerType.
/// WinnerType must be forced first because both ForceType calls look it up.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ComputeCrossProduct(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
env.defineVariable(KnownSymbols.WinnerType, env.lookupVariable(KnownSymbols.TypeExpQuestion).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals)).forceAllSolutions();
return env.lookupVariable(KnownSymbols.PercentGreaterEqual).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.WinnerType).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.WinnerType).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals);
}

/// <summary>
/// Pattern for id 0: exactly one argument for which AMHelper.isType reports type Scope, bound to
/// Sco. A non-Scope argument, or any other argument count, returns theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals)) f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
 else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return f; }

return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Body for id 0: sets MyType to the value of ColonBoolean(), converts LeftSide to Tipo1 with
/// TotypeStar under Sco, then lets ExecuteStoredGoal convert RightSide and run Joint. The value
/// returned is MyType as it stands afterwards, not Joint's result. setVariable needs MyType to be
/// defined already in an enclosing scope.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypedGoal(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonBoolean).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)), globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.Tipo1, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals)).forceAllSolutions();
 // Must follow the Tipo1 definition, because ExecuteStoredGoal looks Tipo1 up; forcing it makes
 // Joint run before MyType is read.
 ExecuteStoredGoal(env, globals).forceAllSolutions();
return env.lookupVariable(KnownSymbols.MyType);
}

/// <summary>
/// Converts RightSide under Sco into Tipo2, then gets a callable from MUtils.the_sexecuting given
/// Joint and Tipo1, and applies it to the one-element list (Tipo2).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteStoredGoal(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
env.defineVariable(KnownSymbols.Tipo2, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals)).forceAllSolutions();
return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.Tipo1)).apply(env.lookupVariable(KnownSymbols.Tipo2).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null)
, globals);
}

/// <summary>
/// Chooses between the two bodies in apply; 0 and 1 are the only ids handled.
/// </summary>
private int closureid = (int)(0);
public TypeCheckClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) :base(env) { this.closureid = cid; }
/// <summary>
/// Same scheme as RelationClosure.apply, but both ids take one argument: MatchSingleArgument
/// handles id 1, MatchTypedArgument handles id 0, and the body runs in env extended by the matched
/// frame.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = (default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable));
Zenletia.Kablok.Runtime.evaluator.streams.Flowable unified = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;

switch (closureid)
{
case 1:
unified = MatchSingleArgument(args, env, globals);
if(unified != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) { result = EnumerateClauses(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)unified.getHead()), globals); }
break;
case 0:
unified = MatchTypedArgument(args, env, globals);
if(unified != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) { result = EvaluateTypedGoal(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)unified.getHead()), globals); }
break;
}

// Failed matches are handled the same way as in RelationClosure.apply.
if (unified == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
 if(exp==KnownSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
else throw new OutOfTheLanguageException(exp);

return result;
}
}
}
