/*
 * Implements the operator procedures that AmbConstructor installs, with one class choosing its
 * behaviour from the closure id given at construction. Id 0 returns Type, computing it through
 * CalcType and storing it when needed. Id 1 stores its single argument in TSelf, id 2 returns
 * TSelf, and id 3 renders LeftSide and RightSide as text joined by a separator. A wrong argument
 * count falls through to a shared fallback after the switch.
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
[Serializable()]
public class AmbProcedure : ClosureAtom
{


/// <summary>
/// Branch targets for ExpandChoices: label 981 reads Type as stored, and label 982 calls CalcType
/// with no arguments and writes the result into Type, which caches it for later reads. Any other
/// label returns null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
  Flowable result = null;
switch (label) {
case 981:
{
{
result=env.lookupVariable(SymbolCatalog.TypeSymbol);
}
;
break;
}
case 982:
{
{
result=env.setVariable(SymbolCatalog.TypeSymbol,env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil,null,globals));
}
;
break;
}
}
return result;
}
public Flowable ApplyAmbExpression(Environment env,Globals globals)
{
// Appends, in order, ToString* of LeftSide, the shift-right separator, ToString* of RightSide and
// a trailing space.
return(Flowable)env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).
crossCons(Compound.nil),null,globals).crossCons(((Sexp)PhpLiterals.ShiftRightSeparator).crossCons(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil),null,globals).
crossCons(((Sexp)PhpLiterals.SpaceSeparator).crossCons(Compound.nil)))),null,globals);
}
public Flowable GetCurrentChoice(Environment env,Globals globals)
{
return(Flowable)env.lookupVariable(SymbolCatalog.TSelfSymbol);
}
public Flowable BindSingleArgument(Compound exp,Environment env,Globals globals)
{
Frame frame = PairFrame.nil;
// Accepts exactly one argument: nil or a list of two or more yields the empty stream, which apply
// treats as an arity mismatch.
if (exp != Compound.nil && exp.cdr == Compound.nil) {
frame = frame.addBinding(new Binding(SymbolCatalog.MeSymbol,exp.car));
return(Flowable)frame;
}
else 
return(Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
public Flowable StoreChoice(Environment env,Globals globals)
{
return(Flowable)env.setVariable(SymbolCatalog.TSelfSymbol,env.lookupVariable(SymbolCatalog.MeSymbol));
}
public Flowable ExpandChoices(Environment env,Globals globals)
{
// Tests Type with the null predicate and passes the outcome through ifinternalfunction, which
// leads to ifmethod label 982 or 981.
return(Flowable)env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(982,981,this,env,globals));
}
/// <summary>
/// Selects the branch in apply; ids other than 0–3 leave both frame and result null, so apply
/// returns null.
/// </summary>
int closureid = 0;
public AmbProcedure(int cid,Environment env,Globals globals) : base(env){
closureid = cid;
}
public override Flowable apply(Compound args,Flowable exp,Globals globals)
{
Flowable result = null;
Flowable frame = null;
switch (closureid) {
case 3:
{
// No-argument ids adjoin an empty frame; any argument sets frame to the empty stream so the
// fallback below runs.
if (args == Compound.nil) {
frame = PairFrame.nil;
result=ApplyAmbExpression(env.adjoin((Frame)(frame.getHead())),
globals);
}
else 
frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
}
case 2:
{
if (args == Compound.nil) {
frame = PairFrame.nil;
result=GetCurrentChoice(env.adjoin((Frame)(frame.getHead())),
globals);
}
else 
frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
}
case 1:
{
frame=BindSingleArgument(args,env,globals);
if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
result=StoreChoice(env.adjoin((Frame)(frame.getHead())),
globals);
break;
}
case 0:
{
if (args == Compound.nil) {
frame = PairFrame.nil;
result=ExpandChoices(env.adjoin((Frame)(frame.getHead())),
globals);
}
else 
frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
}
}
// Arity-mismatch fallback: if the caller's exp is CallXOperatorSymbol the result is the empty
// stream, any other symbol is returned as the result, and anything else throws
// OutOfTheLanguageException.
if (frame == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
if (exp == SymbolCatalog.CallXOperatorSymbol) 
result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if (exp is SymbolAtom)
result = exp;
else
throw new OutOfTheLanguageException(exp);
}
return(Flowable)result;
}
}
}
