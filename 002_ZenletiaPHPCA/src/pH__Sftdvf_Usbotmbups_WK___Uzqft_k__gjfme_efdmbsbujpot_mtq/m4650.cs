/*
 * Implements several interpreted closures in one class, where the closure id chosen at
 * construction decides which argument matcher and body apply runs. ifmethod is the callback target
 * for ifinternalfunction objects, which call back into it by numeric label. The main routine is
 * closure 2. It resets the flag z14663 to FALSE and runs a chain of conditionals whose branch
 * methods may set that flag and the result variable m4418. It then passes a new closure 3 and
 * m4654 to z14365 and returns m4418. The other ids set, read or return simple values.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq{[System.Serializable]
public class m4650 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
/// <summary>
/// Each ifinternalfunction built in this class holds two of these labels and calls back here with
/// one of them. Pairs such as 193/194 only yield TRUE or FALSE, so the next flatmap in the chain
/// can branch on that value.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable result= null;
switch (label)
{
case 195:
// Reads z14619 and branches again, into ThenBranch under label 192 or ElseBranch under label 191.
result = env.lookupVariable(SymbolTable4.z14619).flatmap(new ifinternalfunction(192, 191, this, env, globals));
break ;
case 196:
// Stores in m4418 the result of running z14667 on m4456, passing as the single argument m4668
// applied to m4356.
result = env.setVariable(SymbolTable4.m4418, MUtils.the_sexecuting(SymbolTable4.z14667, env.lookupVariable(SymbolTable4.m4456)).apply(env.lookupVariable(SymbolTable4.m4668).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals));
break ;
case 193:
result = Globals.TRUE;
break ;
case 194:
result = Globals.FALSE;
break ;
case 191:
result = ElseBranch(env, globals);
break ;
case 192:
result = ThenBranch(env, globals);
break ;
case 189:
result = Globals.TRUE;
break ;
case 190:
// One outcome of ThenBranch's flag test. It builds a value through z14671, m4672 and z14673, and
// while building its arguments it assigns m4418 from z14675 and m4674 applied to z14673.
result = MUtils.theexecuting(new Compound(SymbolTable4.m4678, new Compound(SymbolTable4.m4670, Compound.nil)), env.lookupVariable(SymbolTable4.m4456)).apply(env.lookupVariable(SymbolTable4.z14671).apply(env.lookupVariable(SymbolTable4.m4668).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable4.m4672).apply(env.lookupVariable(SymbolTable4.z14673).crossCons(env.setVariable(SymbolTable4.m4418, MUtils.the_sexecuting(SymbolTable4.m4674, MUtils.the_sexecuting(SymbolTable4.z14675, env.lookupVariable(SymbolTable4.z14673)).apply(Compound.nil, null, globals)).apply(Compound.nil, null, globals)).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
break ;
case 187:
result = Globals.TRUE;
break ;
case 188:
result = Globals.FALSE;
break ;
case 185:
result = Globals.TRUE;
break ;
case 186:
// Label 186 is reached from the first step of ThenBranch; it records the hit by setting the flag.
result = MarkFoundInThenBranch(env, globals);
break ;
case 183:
result = Globals.TRUE;
break ;
case 184:
// Same computation as label 190, except that m4670 runs directly on m4456 instead of the compound
// m4678 m4670 form; reached from ElseBranch.
result = MUtils.the_sexecuting(SymbolTable4.m4670, env.lookupVariable(SymbolTable4.m4456)).apply(env.lookupVariable(SymbolTable4.z14671).apply(env.lookupVariable(SymbolTable4.m4668).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable4.m4672).apply(env.lookupVariable(SymbolTable4.z14673).crossCons(env.setVariable(SymbolTable4.m4418, MUtils.the_sexecuting(SymbolTable4.m4674, MUtils.the_sexecuting(SymbolTable4.z14675, env.lookupVariable(SymbolTable4.z14673)).apply(Compound.nil, null, globals)).apply(Compound.nil, null, globals)).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
break ;
case 181:
result = Globals.TRUE;
break ;
case 182:
result = Globals.FALSE;
break ;
case 179:
result = Globals.TRUE;
break ;
case 180:
result = MarkFoundInElseBranch(env, globals);
break ;
}
// Null when the label matches no case above.
return result;
}
public Flowable Closure4Body(Environment env, Globals globals)
{
// Closure 4 takes no arguments and yields the empty list.
return Compound.nil;
}
public Flowable MatchClosure2Args(Compound exp, Environment env, Globals globals)
{
Frame frame = PairFrame.nil;
// Accepts exactly one argument, meaning a non-empty list whose tail is nil. For example, (x)
// matches, while () and (x y) fall through to the empty stream.
if (! ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
{
// The argument must also pass the z14461 type test. On success it is bound to m4456; otherwise the
// match fails.
if (AMHelper.isType(SymbolTable4.z14461, exp.car, env, globals))
frame = frame.addBinding(new Binding(SymbolTable4.m4456, (Flowable) exp.car));
 else return KStream.theEmptyStream;return frame;
}
return KStream.theEmptyStream;
}
/// <summary>
/// The flag is reset before any branch runs, because the Mark methods only ever set it to TRUE.
/// </summary>
public Flowable Closure2Body(Environment env, Globals globals)
{
((Sexp) env.defineVariable(SymbolTable4.z14663, Globals.FALSE)).forceAllSolutions();
// Turns m4620 into TRUE or FALSE through labels 193/194, then branches on that through 195/196.
// forceAllSolutions drives the chain here, so the flag and m4418 are set before the next
// statement.
env.lookupVariable(SymbolTable4.m4620).flatmap(new ifinternalfunction(194, 193, this, env, globals)).flatmap(new ifinternalfunction(196, 195, this, env, globals)).forceAllSolutions();
// Closure 3 is created with this body's environment, so its body can read the m4456 bound by the
// match.
env.lookupVariable(SymbolTable4.z14365).apply(new m4650(3, env, globals).crossCons(env.lookupVariable(SymbolTable4.m4654).crossCons(Compound.nil)), null, globals).forceAllSolutions();
// The caller receives whatever the branches last stored in m4418.
return env.lookupVariable(SymbolTable4.m4418);
}
public Flowable MatchClosure3Args(Compound exp, Environment env, Globals globals)
{
Frame frame = PairFrame.nil;
if (! ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
{
// Closure 3 binds its single argument to m4684 without any type test.
frame = frame.addBinding(new Binding(SymbolTable4.m4684, (Flowable) exp.car));
return frame;
}
return KStream.theEmptyStream;
}
public Flowable Closure3Body(Environment env, Globals globals)
{
// Applies z14681 to two arguments: m4682 applied to z14683 of m4356 and the bound m4684, and m4456
// from the defining environment.
return env.lookupVariable(SymbolTable4.z14681).apply(env.lookupVariable(SymbolTable4.m4682).apply(env.lookupVariable(SymbolTable4.z14683).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable4.m4684).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolTable4.m4456).crossCons(Compound.nil)), null, globals);
}
public Flowable ThenBranch(Environment env, Globals globals)
{
// Runs the compound form m4678 m4666 z14669 on m4456 with the argument m4668 of m4356. Its result
// goes through labels 185/186, and label 186 may set the flag.
MUtils.theexecuting(new Compound(SymbolTable4.m4678, new Compound(SymbolTable4.m4666, new Compound(SymbolTable4.z14669, Compound.nil))), env.lookupVariable(SymbolTable4.m4456)).apply(env.lookupVariable(SymbolTable4.m4668).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(186, 185, this, env, globals)).forceAllSolutions();
// z14679 then runs on the same argument; its result is forced and discarded.
MUtils.the_sexecuting(SymbolTable4.z14679, env.lookupVariable(SymbolTable4.m4456)).apply(env.lookupVariable(SymbolTable4.m4668).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
// Reads the flag only after both calls have run. Labels 187/188 turn it into a boolean, and labels
// 189/190 then choose between TRUE and the computation under label 190.
return env.lookupVariable(SymbolTable4.z14663).flatmap(new ifinternalfunction(188, 187, this, env, globals)).flatmap(new ifinternalfunction(190, 189, this, env, globals));
}
public Flowable MarkFoundInThenBranch(Environment env, Globals globals)
{
// Sets the flag before assigning the result, so ThenBranch's later test sees it.
env.setVariable(SymbolTable4.z14663, Globals.TRUE).forceAllSolutions();
return env.setVariable(SymbolTable4.m4418, MUtils.theexecuting(new Compound(SymbolTable4.m4678, new Compound(SymbolTable4.m4666, new Compound(SymbolTable4.z14667, Compound.nil))), env.lookupVariable(SymbolTable4.m4456)).apply(env.lookupVariable(SymbolTable4.m4668).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals));
}
public Flowable ElseBranch(Environment env, Globals globals)
{
// Same lookup as ThenBranch's first step but without the m4678 element, with 179/180 as its
// targets.
MUtils.theexecuting(new Compound(SymbolTable4.m4666, new Compound(SymbolTable4.z14669, Compound.nil)), env.lookupVariable(SymbolTable4.m4456)).apply(env.lookupVariable(SymbolTable4.m4668).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(180, 179, this, env, globals)).forceAllSolutions();
return env.lookupVariable(SymbolTable4.z14663).flatmap(new ifinternalfunction(182, 181, this, env, globals)).flatmap(new ifinternalfunction(184, 183, this, env, globals));
}
public Flowable MarkFoundInElseBranch(Environment env, Globals globals)
{
env.setVariable(SymbolTable4.z14663, Globals.TRUE).forceAllSolutions();
return env.setVariable(SymbolTable4.m4418, MUtils.theexecuting(new Compound(SymbolTable4.m4666, new Compound(SymbolTable4.z14667, Compound.nil)), env.lookupVariable(SymbolTable4.m4456)).apply(env.lookupVariable(SymbolTable4.m4668).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals));
}
public Flowable Closure1Body(Environment env, Globals globals)
{
// Counterpart of closure 0: returns the current value of m4412.
return env.lookupVariable(SymbolTable4.m4412);
}
public Flowable MatchClosure0Args(Compound exp, Environment env, Globals globals)
{
Frame frame = PairFrame.nil;
if (! ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
{
// Closure 0 binds its single argument to z14415.
frame = frame.addBinding(new Binding(SymbolTable4.z14415, (Flowable) exp.car));
return frame;
}
return KStream.theEmptyStream;
}
public Flowable Closure0Body(Environment env, Globals globals)
{
// Copies the bound argument into m4412 and returns what setVariable yields.
return env.setVariable(SymbolTable4.m4412, env.lookupVariable(SymbolTable4.z14415));
}
/// <summary>
/// Selects the matcher and body used in apply; set only by the constructor.
/// </summary>
private int closureid = 0;
/// <summary>
/// base(env) keeps the defining environment, which apply extends with each matched frame.
/// </summary>
public m4650(int cid, Environment env, Globals globals): base(env)
{
this.closureid = cid;
}
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable res = null;
Flowable check = null;
switch (this.closureid)
{
case 3:
check = this.MatchClosure3Args(args, env, globals);
if (! ReferenceEquals(check, KStream.theEmptyStream))
res = Closure3Body(env.adjoin((Frame) check.getHead()), globals);
break;
case 4:
// Closures 1 and 4 take no arguments. Only the empty list matches, and the body runs in an empty
// frame.
if (ReferenceEquals(args, Compound.nil))
{
check = PairFrame.nil;
res = Closure4Body(env.adjoin((Frame) check.getHead()), globals);
}
else check = KStream.theEmptyStream;
break;
case 2:
check = this.MatchClosure2Args(args, env, globals);
if (! ReferenceEquals(check, KStream.theEmptyStream))
res = Closure2Body(env.adjoin((Frame) check.getHead()), globals);
break;
case 1:
if (ReferenceEquals(args, Compound.nil))
{
check = PairFrame.nil;
res = Closure1Body(env.adjoin((Frame) check.getHead()), globals);
}
else check = KStream.theEmptyStream;
break;
case 0:
check = this.MatchClosure0Args(args, env, globals);
if (! ReferenceEquals(check, KStream.theEmptyStream))
res = Closure0Body(env.adjoin((Frame) check.getHead()), globals);
break;
}
// On a failed match, exp decides the outcome: m4364 gives the empty stream, any other symbol atom
// is returned as it is, and anything else throws. For example, closure 0 called with two arguments
// and exp m4364 yields the empty stream.
if (ReferenceEquals(check, KStream.theEmptyStream))
if (ReferenceEquals(exp, SymbolTable4.m4364))
res = KStream.theEmptyStream;
 else if (exp is SymbolAtom) res = exp;
 else throw new OutOfTheLanguageException(exp);
// Null for a closure id outside 0 to 4, because check then stays null and nothing assigns res.
return res;
}
}
}
