using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
namespace PHPTyper
{
namespace Closures6
{
// TypedStateClosure and StateClosure below repeat Closures6/TyperTypesConstructor.cs (identical): one copy is built.
#if TYPER_DUPLICATE_COPY
/// <summary>
/// Closure family whose closureid picks one of four entries. Ids 0 and 2 take no arguments and
/// return the value bound to m2644. Id 1 takes one argument of type z12677 and calls m2672 with no
/// arguments. Id 3 takes one argument of type z12689 and stores it in m2650.
/// </summary>
[Serializable]public class TypedStateClosure:ClosureAtom
{
/// <summary>
/// Matches only a list of exactly one element, and that element must pass the z12689 type check.
/// Any other shape yields the empty stream, which apply treats as "no case matched".
/// </summary>
public Flowable MatchCase3(Compound exp,Environment env,Globals globals)
{
Frame binds=PairFrame.nil;
if(exp!=Compound.nil
&& ((Compound)exp).cdr==Compound.nil)
{
if(AMHelper.isType(KnownSymbols.z12689,((Compound)exp).car,env,globals))
binds=binds.addBinding(new Binding(KnownSymbols.z12685,(Flowable)((Compound)exp).car));
else
return KStream.theEmptyStream;
return binds;
}
else
return KStream.theEmptyStream;
}
public Flowable BodyCase3(Environment env,Globals globals)
{
// Writes through setVariable, so the change is seen by every closure sharing this environment, not
// just this call.
return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12685));
}
public Flowable BodyCase2(Environment env,Globals globals)
{
return env.lookupVariable(KnownSymbols.m2644);
}
public Flowable MatchCase1(Compound exp,Environment env,Globals globals)
{
Frame binds=PairFrame.nil;
if(exp!=Compound.nil
&& ((Compound)exp).cdr==Compound.nil)
{
if(AMHelper.isType(KnownSymbols.z12677,((Compound)exp).car,env,globals))
binds=binds.addBinding(new Binding(KnownSymbols.z12675,(Flowable)((Compound)exp).car));
else
return KStream.theEmptyStream;
return binds;
}
else
return KStream.theEmptyStream;
}
public Flowable BodyCase1(Environment env,Globals globals)
{
// The bound argument z12675 is not passed on. m2672 is called with an empty argument list.
return env.lookupVariable(KnownSymbols.m2672).apply(Compound.nil,null,globals);
}
public Flowable BodyCase0(Environment env,Globals globals)
{
return env.lookupVariable(KnownSymbols.m2644);
}
private int closureid=0;
public TypedStateClosure(int cid,Environment env,Globals globals):base(env){closureid=cid;}
/// <summary>
/// Matching binds into a fresh frame adjoined to the captured environment. The body therefore sees
/// the argument names without changing the closure's own environment.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals)
{
Flowable result=null;Flowable b=null;
switch(closureid)
{
case 3:
b=this.MatchCase3(args,env,globals);
if(b!=KStream.theEmptyStream)
result=this.BodyCase3(env.adjoin(b.getHead()),globals);
break;
case 2:
if(args==Compound.nil)
{
b=PairFrame.nil;
result=this.BodyCase2(env.adjoin(b.getHead()),globals);
}
else
b=KStream.theEmptyStream;
break;
case 1:
b=this.MatchCase1(args,env,globals);
if(b!=KStream.theEmptyStream)
result=this.BodyCase1(env.adjoin(b.getHead()),globals);
break;
case 0:
if(args==Compound.nil)
{
b=PairFrame.nil;
result=this.BodyCase0(env.adjoin(b.getHead()),globals);
}
else
b=KStream.theEmptyStream;
break;
}
// No case matched. The z12789 symbol asks for a silent failure, so the empty stream is returned.
// Any other symbol is returned unchanged, and any non-symbol is reported as outside the language.
if(b==KStream.theEmptyStream)
if(exp==KnownSymbols.z12789)
return KStream.theEmptyStream;
else
if(exp is SymbolAtom)
return exp;
else
throw new OutOfTheLanguageException(exp);
return result;
}
}
/// <summary>
/// Untyped counterpart. Id 0 stores its single argument in m2644 and id 3 stores it in m2648. Id 2
/// reads m2648, and id 1 always answers FALSE.
/// </summary>
[Serializable]public class StateClosure:ClosureAtom
{
/// <summary>
/// Accepts any single argument. There is no type check here, unlike TypedStateClosure.
/// </summary>
public Flowable MatchCase3(Compound exp,Environment env,Globals globals)
{
Frame binds=PairFrame.nil;
if(exp!=Compound.nil
&& ((Compound)exp).cdr==Compound.nil)
{
binds=binds.addBinding(new Binding(KnownSymbols.m2664,(Flowable)((Compound)exp).car));
return binds;
}
else
return KStream.theEmptyStream;
}
public Flowable BodyCase3(Environment env,Globals globals)
{
return env.setVariable(KnownSymbols.m2648,env.lookupVariable(KnownSymbols.m2664));
}
public Flowable BodyCase2(Environment env,Globals globals)
{
return env.lookupVariable(KnownSymbols.m2648);
}
public Flowable BodyCase1(Environment env,Globals globals)
{
return Globals.FALSE;
}
public Flowable MatchCase0(Compound exp,Environment env,Globals globals)
{
Frame binds=PairFrame.nil;
if(exp!=Compound.nil
&& ((Compound)exp).cdr==Compound.nil)
{
binds=binds.addBinding(new Binding(KnownSymbols.z12645,(Flowable)((Compound)exp).car));
return binds;
}
else
return KStream.theEmptyStream;
}
public Flowable BodyCase0(Environment env,Globals globals)
{
return env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645));
}
private int closureid=0;
public StateClosure(int cid,Environment env,Globals globals):base(env){closureid=cid;}
public override Flowable apply(Compound args,Flowable exp,Globals globals)
{
Flowable result=null;Flowable b=null;
switch(closureid)
{
case 3:
b=this.MatchCase3(args,env,globals);
if(b!=KStream.theEmptyStream)
result=this.BodyCase3(env.adjoin(b.getHead()),globals);
break;
case 2:
if(args==Compound.nil)
{
b=PairFrame.nil;
result=this.BodyCase2(env.adjoin(b.getHead()),globals);
}
else
b=KStream.theEmptyStream;
break;
case 1:
if(args==Compound.nil)
{
b=PairFrame.nil;
result=this.BodyCase1(env.adjoin(b.getHead()),globals);
}
else
b=KStream.theEmptyStream;
break;
case 0:
b=this.MatchCase0(args,env,globals);
if(b!=KStream.theEmptyStream)
result=this.BodyCase0(env.adjoin(b.getHead()),globals);
break;
}
if(b==KStream.theEmptyStream)
if(exp==KnownSymbols.z12789)
return KStream.theEmptyStream;
else
if(exp is SymbolAtom)
return exp;
else
throw new OutOfTheLanguageException(exp);
return result;
}
}
#endif
/// <summary>
/// Type constructor with no parameters. Building it registers it under z12765, and execbody then
/// defines its entries in order.
/// </summary>
[Serializable]public class BasicTypesConstructor:TypeConstructor
{
public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
{
return env.defineVariable(functor,(Flowable)new BasicTypesConstructor(env,globals));
}
public override void execbody(Environment env,Globals globals)
{
env.defineVariable(KnownSymbols.z12641,(Flowable)new StateClosure(0,env,globals));
// m2648, m2650 and m2652 copy values that must already be bound under z12649, z12651 and z12653,
// or the lookup fails.
env.defineVariable(KnownSymbols.m2648,env.lookupVariable(KnownSymbols.z12649));
env.defineVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12651));
env.defineVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.z12653));
env.defineVariable(KnownSymbols.m2654,(Flowable)new StateClosure(1,env,globals));
env.defineVariable(KnownSymbols.z12657,(Flowable)new StateClosure(2,env,globals));
env.defineVariable(KnownSymbols.m2660,(Flowable)new StateClosure(3,env,globals));
env.defineVariable(KnownSymbols.z12667,(Flowable)new TypedStateClosure(0,env,globals));
env.defineVariable(KnownSymbols.m2670,(Flowable)new TypedStateClosure(1,env,globals));
env.defineVariable(KnownSymbols.m2678,(Flowable)new TypedStateClosure(2,env,globals));
env.defineVariable(KnownSymbols.z12681,(Flowable)new TypedStateClosure(3,env,globals));
env.defineVariable(KnownSymbols.m2690,(Flowable)new BindingClosure2(0,env,globals));
env.defineVariable(KnownSymbols.z12693,(Flowable)new BindingClosure2(1,env,globals));
env.defineVariable(KnownSymbols.z12699,(Flowable)new BindingClosure2(2,env,globals));
env.defineVariable(KnownSymbols.m2702,(Flowable)new BindingClosure2(3,env,globals));
env.defineVariable(KnownSymbols.z12709,(Flowable)new RepeatClosure(0,env,globals));
env.defineVariable(KnownSymbols.z12719,(Flowable)new RepeatClosure(2,env,globals));
env.defineVariable(KnownSymbols.m2722,(Flowable)new RepeatClosure(3,env,globals));
env.defineVariable(KnownSymbols.m2722,(Flowable)new SequenceMatchClosure2(0,env,globals));
env.defineVariable(KnownSymbols.z12731,(Flowable)new SequenceMatchClosure2(1,env,globals));
env.defineVariable(KnownSymbols.z12735,(Flowable)Globals.FALSE);
// m2644 starts as the result of calling m2736 with no arguments. It has to exist before line 242
// and before any closure reading m2644 runs.
env.defineVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil,null,globals));
env.defineVariable(KnownSymbols.z12737,(Flowable)new SequenceMatchClosure2(2,env,globals));
env.defineVariable(KnownSymbols.z12741,(Flowable)Globals.TRUE);
env.defineVariable(KnownSymbols.m2742,(Flowable)new SequenceMatchClosure2(3,env,globals));
env.defineVariable(KnownSymbols.m2756,(Flowable)new TypeRuleClosure(0,env,globals));
env.defineVariable(KnownSymbols.m2766,(Flowable)new TypeRuleClosure(1,env,globals));
env.defineVariable(KnownSymbols.m2766,(Flowable)new TypeRuleClosure(2,env,globals));
env.defineVariable(KnownSymbols.m2766,(Flowable)new TypeRuleClosure(3,env,globals));
env.defineVariable(KnownSymbols.m2766,(Flowable)new TypeFactoryClosure(0,env,globals));
env.defineVariable(KnownSymbols.m2766,(Flowable)new TypeFactoryClosure(1,env,globals));
env.defineVariable(KnownSymbols.z12819,(Flowable)new TypeFactoryClosure(2,env,globals));
Compound.nil.forceAllSolutions();
// Calls the closure just defined under z12737 with the one-element list (m2644). forceAllSolutions
// drives the lazy stream to the end so its effects happen now, while the entries defined so far
// are still the active ones.
env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals).forceAllSolutions();
env.defineVariable(KnownSymbols.z12839,(Flowable)new TypeFactoryClosure(3,env,globals));
env.defineVariable(KnownSymbols.z12843,(Flowable)new TypeTestClosure(0,env,globals));
env.defineVariable(KnownSymbols.z12759,(Flowable)new TypeTestClosure(1,env,globals));
env.defineVariable(KnownSymbols.z12713,(Flowable)new TypeTestClosure(2,env,globals));
env.defineVariable(KnownSymbols.z12713,(Flowable)new TypeTestClosure(3,env,globals));
env.defineVariable(KnownSymbols.z12713,(Flowable)new TypeApplyClosure(0,env,globals));
}
/// <summary>
/// The constructor takes no arguments. Only the empty list matches, giving an empty frame. Anything
/// else fails with the empty stream.
/// </summary>
public override Flowable match(Compound exp,Environment env,Globals globals)
{
Frame binds=PairFrame.nil;
if(exp==Compound.nil)
return binds;
else
return KStream.theEmptyStream;
}
public BasicTypesConstructor(Environment e,Globals g):base(KnownSymbols.z13151)
{
// The instance is bound under z12765 as a side effect of construction, so Define binds it under a
// second name as well.
env=e;globals=g;type=KnownSymbols.z12765;
e.defineVariable(KnownSymbols.z12765,(Flowable)this);
}
}
/// <summary>
/// Takes one value of type m2864 and runs that value's z12713 entry with the current m2644 as its
/// sole argument.
/// </summary>
[Serializable]public class ValuePrimitive:ClosureAtom
{
public Flowable MatchCase0(Compound exp,Environment env,Globals globals)
{
Frame binds=PairFrame.nil;
if(exp!=Compound.nil
&& ((Compound)exp).cdr==Compound.nil)
{
if(AMHelper.isType(KnownSymbols.m2864,((Compound)exp).car,env,globals))
binds=binds.addBinding(new Binding(KnownSymbols.z12761,(Flowable)((Compound)exp).car));
else
return KStream.theEmptyStream;
return binds;
}
else
return KStream.theEmptyStream;
}
public Flowable BodyCase0(Environment env,Globals globals)
{
// crossCons with nil wraps m2644 into a one-element argument list, such as (s) for state s.
return MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals);
}
private int closureid=0;
public ValuePrimitive(int cid,Environment env,Globals globals):base(env){closureid=cid;}
public override Flowable apply(Compound args,Flowable exp,Globals globals)
{
Flowable result=null;Flowable b=null;
switch(closureid)
{
case 0:
b=this.MatchCase0(args,env,globals);
if(b!=KStream.theEmptyStream)
result=this.BodyCase0(env.adjoin(b.getHead()),globals);
break;
}
if(b==KStream.theEmptyStream)
if(exp==KnownSymbols.z12789)
return KStream.theEmptyStream;
else
if(exp is SymbolAtom)
return exp;
else
throw new OutOfTheLanguageException(exp);
return result;
}
}
}
}
