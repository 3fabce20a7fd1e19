/*
 * Registers a type constructor for two-part expressions and fills the environment it builds with
 * operators. match accepts only a two-element list and binds its parts as LeftSide and RightSide.
 * execbody then defines the start, failure and amb operators, plus two ConditionalClosure2
 * entries, in a fixed order. Most of these operators are AmbProcedure instances that share the
 * environment's TSelf and Type variables, which are seeded with nil before the procedures that
 * read them.
 */
using System;

using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
/// <summary>
/// A helper internal type definition.
/// </summary>
[Serializable()]
public class AmbConstructor : TypeConstructor
{


public static Flowable DefineConstructorVariable(SymbolAtom functor,Environment env,Globals globals)
{
// The constructor also binds VjExpressionSymbol to the new instance, so one call defines two names
// in env.
return(Flowable)env.defineVariable(functor,new AmbConstructor(env,globals));
}
public override void execbody(Environment env,Globals globals)
{
InstallStartOperator(env,globals).forceAllSolutions();
InstallFailureOperators(env,globals).forceAllSolutions();
// Must run after InstallFailureOperators: it immediately applies MySelf, which that step defines,
// and that call writes TSelf, which must already exist.
InstallAmbOperators(env,globals).forceAllSolutions();
// CalcType (closure id 2) is what AmbProcedure label 982 calls to compute Type.
env.defineVariable(SymbolCatalog.CalcTypeSymbol,new ConditionalClosure2(2,env,globals));
env.defineVariable(SymbolCatalog.TransSymbol,new ConditionalClosure2(3,env,globals));
}
public Flowable InstallAmbOperators(Environment env,Globals globals)
{
// Applies MySelf to the current Self value as its single argument, which stores it in TSelf so
// that Clone later returns it.
env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(env.lookupVariable(SymbolCatalog.SelfSymbol).
crossCons(Compound.nil),null,globals).forceAllSolutions();
((Flowable)env.defineVariable(SymbolCatalog.ToStringSymbol,new AmbProcedure(3,env,globals))).forceAllSolutions();
((Flowable)env.defineVariable(SymbolCatalog.UpdateOperSymbol,new ConditionalClosure2(0,env,globals))).forceAllSolutions();
return(Flowable)env.defineVariable(SymbolCatalog.ToTypeSymbol,new ConditionalClosure2(1,env,globals));
}
public Flowable InstallFailureOperators(Environment env,Globals globals)
{
((Flowable)env.defineVariable(SymbolCatalog.TSelfSymbol,Compound.nil)).forceAllSolutions();
((Flowable)env.defineVariable(SymbolCatalog.MySelfSymbol,new AmbProcedure(1,env,globals))).forceAllSolutions();
((Flowable)env.defineVariable(SymbolCatalog.MyTypeSymbol,Compound.nil)).forceAllSolutions();
return(Flowable)env.defineVariable(SymbolCatalog.CloneSymbol,new AmbProcedure(2,env,globals));
}
public Flowable InstallStartOperator(Environment env,Globals globals)
{
((Flowable)env.defineVariable(SymbolCatalog.TypeSymbol,Compound.nil)).forceAllSolutions();
return(Flowable)env.defineVariable(SymbolCatalog.GetExpTypeSymbol,new AmbProcedure(0,env,globals));
}
public override Flowable match(Compound exp,Environment env,Globals globals)
{
Frame frame = PairFrame.nil;
// Exactly two elements are required: (a b) binds LeftSide=a and RightSide=b, while a one- or
// three-element list yields the empty stream, meaning no match.
if (exp.Length() == 2) {
frame = frame.addBinding(new Binding(SymbolCatalog.LeftSideSymbol,exp.car));
exp = exp.cdr;
frame = frame.addBinding(new Binding(SymbolCatalog.RightSideSymbol,exp.car));
exp = exp.cdr;
return(Flowable)frame;
}
else 
return(Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
public AmbConstructor(Environment e,Globals g) : base(SymbolCatalog.ShiftRightAssignSymbol){
env = e;
globals = g;
type = SymbolCatalog.VjExpressionSymbol;
e.defineVariable(SymbolCatalog.VjExpressionSymbol,this);
}
}
}
