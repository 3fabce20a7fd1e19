/*
 * Builds a small object whose fields and methods live as variables in one shared environment.
 * RelationConstructor matches a two-element expression into LeftSide and RightSide. Its execbody
 * defines TypeKeyword, TSelf and MyType as nil and binds a set of closures in that environment.
 * Each RuleClosure12 runs one body chosen by the id it was built with: 0 returns TypeKeyword,
 * storing a value from CalcType into it depending on a NullQuestion test; 1 stores its single
 * argument in TSelf; 2 reads TSelf; 3 renders the two sides as one string. The closures share
 * state through the variables of the environment they capture, so the order of definitions in
 * execbody matters.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.utils;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
[Serializable]
public class RuleClosure12 : ClosureAtom
{
/// <summary>
/// Branch bodies for the conditional built in EvaluateAlternatives: label 641 returns the stored
/// TypeKeyword, while label 642 replaces it with the result of calling CalcType with no arguments
/// and returns what setVariable gives. Any other label returns null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable ret = null;
switch (label)
{
case 641: 
ret = env.lookupVariable(KnownSymbols.TypeKeyword);
break;
case 642: 
ret = env.setVariable(KnownSymbols.TypeKeyword, (env.lookupVariable(KnownSymbols.CalcType)).apply(Compound.nil
, null
, globals));
break;
}
return ret;
}
public Flowable BuildRuleBody(Environment env, Globals globals)
{
// Calls StringAppend on four values in this order: TostringStar applied to LeftSide, the
// MultiplyOp token, TostringStar applied to RightSide, and the SpaceText token. LeftSide and
// RightSide are the bindings made by RelationConstructor.match.
return (env.lookupVariable(KnownSymbols.StringAppend)).apply((env.lookupVariable(KnownSymbols.TostringStar)).apply((env.lookupVariable(KnownSymbols.LeftSide)).crossCons(Compound.nil
), null
, globals).crossCons(((Sexp)OperatorTokens.MultiplyOp).crossCons((env.lookupVariable(KnownSymbols.TostringStar)).apply((env.lookupVariable(KnownSymbols.RightSide)).crossCons(Compound.nil
), null
, globals).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(Compound.nil
))))
, null
, globals);
}
public Flowable ReadRuleHead(Environment env, Globals globals)
{
return env.lookupVariable(KnownSymbols.TSelf);
}
/// Pattern Matching
public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
{
// Succeeds only for a one-element list, binding its element to Me. For (x) the frame holds Me = x,
// while nil or (x y) give the empty stream, which apply treats as a failed match.
Frame theta = PairFrame.nil;

if ((exp != Compound.nil
) && (exp.cdr == Compound.nil
))
{
theta = theta.addBinding(new Binding(KnownSymbols.Me, exp.car));
return theta;
}
else
{
return KStream.theEmptyStream;
}
}
public Flowable StoreSingleArgument(Environment env, Globals globals)
{
// TSelf must already be defined, which InstallEmptyRules does by setting it to nil.
return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
}
public Flowable EvaluateAlternatives(Environment env, Globals globals)
{
// Applies NullQuestion to the current TypeKeyword and passes the result to ifinternalfunction,
// whose labels 642 and 641 route to the branches in ifmethod.
return (env.lookupVariable(KnownSymbols.NullQuestion)).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil
), null
, globals).flatmap(new ifinternalfunction(642, 641, this, env, globals));
}
/// <summary>
/// Selects which body apply runs; it is set once by the constructor.
/// </summary>
private int closureid = 0;
public RuleClosure12(int cid, Environment env, Globals globals)
: base(env)
{
closureid = cid;
}
/// A method to evaluate the body of a closure.
/// Differents labels encode separated bodies that could
/// be evaluated.
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable result = null;
Flowable theta = null;
// Ids 0, 2 and 3 accept only an empty argument list, and id 1 accepts exactly one argument. Any
// other id leaves theta and result null, so apply returns null.
switch (closureid)
{
case 3:
if (args == Compound.nil
)
{
theta = PairFrame.nil;
// Adjoining an empty frame runs the body in a fresh scope over the captured environment.
result = BuildRuleBody(env.adjoin((Frame)theta.getHead()), globals);
}
else theta = KStream.theEmptyStream;
break;
case 2:
if (args == Compound.nil
)
{
theta = PairFrame.nil;
result = ReadRuleHead(env.adjoin((Frame)theta.getHead()), globals);
}
else theta = KStream.theEmptyStream;
break;
case 1:
theta = BindSingleArgument(args, env, globals);
if (theta != KStream.theEmptyStream) result = StoreSingleArgument(env.adjoin((Frame)theta.getHead()), globals);
break;
case 0:
if (args == Compound.nil
)
{
theta = PairFrame.nil;
result = EvaluateAlternatives(env.adjoin((Frame)theta.getHead()), globals);
}
else theta = KStream.theEmptyStream;
break;
}
// On a failed argument match: an exp equal to CallXOperator yields the empty stream, any other
// symbol is returned as it is, and anything else raises OutOfTheLanguageException.
if (theta == KStream.theEmptyStream)
if (exp == (KnownSymbols.CallXOperator))
result = KStream.theEmptyStream;
else
if (exp is SymbolAtom)
result = ((Flowable)exp);
else
throw new OutOfTheLanguageException(exp);
return result;
}
}
[Serializable]
public class RelationConstructor : TypeConstructor
{
/// <summary>
/// Binds functor to a new constructor; building that constructor also binds VjExpression to the
/// same instance in env.
/// </summary>
public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals)
{
return (Flowable)env.defineVariable(functor, (RelationConstructor)new RelationConstructor(env, globals));
}
/// A method to define all closures defined within a class or a type definition.
public override void execbody(Environment env, Globals globals)
{
// InstallEmptyRules must run before InstallListRules, which applies Myself to the value of Self
// and so stores Self in TSelf. Each result is forced before the next step runs. CalcType and Trans
// are defined last, because closure 0 looks CalcType up only when it is called.
InstallHeadRule(env, globals).forceAllSolutions();
InstallEmptyRules(env, globals).forceAllSolutions();
InstallListRules(env, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.CalcType, (RuleClosure3)new RuleClosure3(2, env, globals));
env.defineVariable(KnownSymbols.Trans, (RuleClosure3)new RuleClosure3(3, env, globals));
;}
public Flowable InstallListRules(Environment env, Globals globals)
{
(env.lookupVariable(KnownSymbols.Myself)).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil
), null
, globals).forceAllSolutions();
(env.defineVariable(KnownSymbols.TostringName, (RuleClosure12)new RuleClosure12(3, env, globals))).forceAllSolutions();
(env.defineVariable(KnownSymbols.UpdateOper, (RuleClosure3)new RuleClosure3(0, env, globals))).forceAllSolutions();
return (Flowable)env.defineVariable(KnownSymbols.ToType, (RuleClosure3)new RuleClosure3(1, env, globals));
}
public Flowable InstallEmptyRules(Environment env, Globals globals)
{
((Flowable)env.defineVariable(KnownSymbols.TSelf, (Flowable)Compound.nil
)).forceAllSolutions();
(env.defineVariable(KnownSymbols.Myself, (RuleClosure12)new RuleClosure12(1, env, globals))).forceAllSolutions();
((Flowable)env.defineVariable(KnownSymbols.MyType, (Flowable)Compound.nil
)).forceAllSolutions();
return (Flowable)env.defineVariable(KnownSymbols.Clone, (RuleClosure12)new RuleClosure12(2, env, globals));
}
public Flowable InstallHeadRule(Environment env, Globals globals)
{
((Flowable)env.defineVariable(KnownSymbols.TypeKeyword, (Flowable)Compound.nil
)).forceAllSolutions();
return (Flowable)env.defineVariable(KnownSymbols.GetExpType, (RuleClosure12)new RuleClosure12(0, env, globals));
}
/// Pattern Matching method
public override Flowable match(Compound exp, Environment env, Globals globals)
{
Frame theta = PairFrame.nil;
// Accepts exactly two elements: for (a b), LeftSide = a and RightSide = b. Any other length gives
// the empty stream.
if (exp.Length() == 2)
{
theta = theta.addBinding(new Binding(KnownSymbols.LeftSide, exp.car));
exp = exp.cdr;
theta = theta.addBinding(new Binding(KnownSymbols.RightSide, exp.car));
exp = exp.cdr;
return theta;
}
else
{
return KStream.theEmptyStream;
}
}
public RelationConstructor(Environment e, Globals g)
: base(KnownSymbols.DollarStar)
{
env = e;
globals = g;
// Records VjExpression as the type and binds that symbol to this constructor in the given
// environment.
type = KnownSymbols.VjExpression;
e.defineVariable(KnownSymbols.VjExpression,(Flowable)this);
}
}
}
