/*
 * Runs one of several bodies chosen by the id fixed at construction: ids 1 to 3 accept only an
 * empty argument list, and id 0 needs exactly one argument that passes a type check. Each body
 * runs in the captured environment extended by a fresh frame, so its defineVariable calls stay
 * within that call. Argument lists are built with crossCons and end in Compound.nil. Stream
 * results are expanded with flatmap over ifinternalfunction objects, which call back into ifmethod
 * with the labels they were built with.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures8
{
[System.Serializable]
public class TypeMatchClosure : ClosureAtom
{
/// <summary>
/// Callback for the ifinternalfunction objects this class creates, where the label picks which
/// expression is evaluated in the environment they captured. Labels 465 and 466 read the variables
/// SolveTypedPairs defines, so they resolve only inside that call's frame.
/// </summary>
public override  Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable ret = null;
switch(label)
{
case 465: ret = env.lookupVariable(SymbolTable2.m8664); break;
case 466: ret = env.lookupVariable(SymbolTable2.m8662); break;
case 463: ret = MUtils.the_sexecuting(SymbolTable2.m8302, env.lookupVariable(SymbolTable2.m8210)); break;
case 464: ret = env.lookupVariable(SymbolTable2.z18025).apply(Compound.nil, null, globals); break;
}
return ret;
}
public Flowable SolveTypedPairs(Environment env,  Globals globals)
{
((Sexp)(env.defineVariable(SymbolTable2.m8662, Literals.ObjectSlash))).forceAllSolutions();
((Sexp)(env.defineVariable(SymbolTable2.m8664, Literals.ObjectMarker))).forceAllSolutions();
// The two definitions above are forced first because the flatmap here reaches them through labels
// 466 and 465. The outer call receives a two-element list: the flatmapped stream, then the result
// of calling the built compound with no arguments.
return env.lookupVariable(SymbolTable2.z18093).apply(MUtils.the_sexecuting(SymbolTable2.m8298,
                                    env.lookupVariable(SymbolTable2.z18207)).flatmap(new ifinternalfunction(466, 465,
                                                        this, 
                                                env, globals)).crossCons(MUtils.theexecuting(new Compound(SymbolTable2.z18207,
                                        new Compound(SymbolTable2.z17957, Compound.nil)), env.lookupVariable(SymbolTable2.z18207)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
}
public Flowable LookupResult(Environment env,  Globals globals)
{
return env.lookupVariable(SymbolTable2.z17997);
}
public Flowable BindAndExecute(Environment env,  Globals globals)
{
((Sexp)(env.defineVariable(SymbolTable2.z18655, env.lookupVariable(SymbolTable2.z18341).apply(env.lookupVariable(SymbolTable2.z18207).crossCons(MUtils.the_sexecuting(SymbolTable2.z18031, env.lookupVariable(SymbolTable2.m8210)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals)))).forceAllSolutions();
// This call is forced only for its effect, with z18655 as the target and the result of calling
// m8052 with no arguments. The method then returns the value defined just before.
MUtils.the_sexecuting(SymbolTable2.z18055, env.lookupVariable(SymbolTable2.z18655)).apply(env.lookupVariable(SymbolTable2.m8052).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
return env.lookupVariable(SymbolTable2.z18655);
}
public Flowable MatchSingleType(Compound exp,  Environment env,  Globals globals)
{
// Yields a one-binding frame, or the empty stream to signal no match. For example, args (x) with x
// passing the m8030 check binds z18107 to x, while nil, (a b) or a failing x all give the empty
// stream.
Frame frame = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil)
{
if(AMHelper.isType(SymbolTable2.m8030, exp.car, env, globals))
frame = frame.addBinding(new Binding(SymbolTable2.z18107, exp.car));
else
return KStream.theEmptyStream;
return frame;
}
else
return KStream.theEmptyStream;
}
public Flowable ExpandMatches(Environment env,  Globals globals)
{
// Run and forced first for its effect, before z18107 is passed on again below.
MUtils.the_sexecuting(SymbolTable2.z18379, env.lookupVariable(SymbolTable2.m8210)).apply(env.lookupVariable(SymbolTable2.z18107).crossCons(Compound.nil), null, globals).forceAllSolutions();
return (env.lookupVariable(SymbolTable2.m8330)).apply(env.lookupVariable(SymbolTable2.z18107).crossCons(MUtils.the_sexecuting(SymbolTable2.m8302, env.lookupVariable(SymbolTable2.m8210)).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(464, 463, this, env, globals));
}
/// <summary>
/// Selects the body that apply runs and is fixed at construction.
/// </summary>
private int closureid = 0;
public TypeMatchClosure(int cid, Environment env,  Globals globals) : base(env)
{
closureid = cid;
}
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Flowable result = null;
Flowable frame = null;
switch(closureid)
{
case 3:
if(args == Compound.nil)
{
// Adjoining an empty frame gives the body a new scope for its own definitions.
frame = PairFrame.nil;
result = SolveTypedPairs(env.adjoin((Frame)frame.getHead()), globals);
}
else
frame = KStream.theEmptyStream;
break;
case 2:
if(args == Compound.nil)
{
frame = PairFrame.nil;
result = LookupResult(env.adjoin((Frame)frame.getHead()), globals);
}
else
frame = KStream.theEmptyStream;
break;
case 1:
if(args == Compound.nil)
{
frame = PairFrame.nil;
result = BindAndExecute(env.adjoin((Frame)frame.getHead()), globals);
}
else
frame = KStream.theEmptyStream;
break;
case 0:
// If the match fails, result stays null and the fallback below decides the outcome.
frame = MatchSingleType(args, env, globals);
if(frame != KStream.theEmptyStream)
result = ExpandMatches(env.adjoin((Frame)frame.getHead()), globals);
break;
}
// Reached when the arguments do not fit. An m7956 exp yields the empty stream, any other symbol is
// returned as is, and anything else raises OutOfTheLanguageException. A closureid outside 0 to 3
// leaves frame null, so it skips this branch and returns null.
if(frame == KStream.theEmptyStream)
if(exp == SymbolTable2.m7956)
result = KStream.theEmptyStream;
else if (exp is SymbolAtom)
result = exp;
else
throw new OutOfTheLanguageException(exp);
return result;
}
}
}
