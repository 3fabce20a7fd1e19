/*
 * Applies a closure that binds its arguments to the pattern stored under SymbolAtoms.m8, reads
 * that binding back and passes its head to z1293. If that yields frames, the first frame is
 * adjoined and the cached solutions compound is matched with m294. A single solution runs
 * RunConditionals; several are flat-mapped one by one; no frames returns Compound.nil.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.Maps
{
using Strings = Zenletia.Kablok.Runtime.utils.Strings;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

[System.Serializable]
public partial class dummypackage_dummyclass_HTTP_SERVER_VARS : ClosureAtom
{
public dummypackage_dummyclass_HTTP_SERVER_VARS(Zenletia.Kablok.Runtime.evaluator.environments.Environment env):base(env){
}
/// <summary>
/// The environment built here is the one BindAndEvaluate reads the m8 binding from, so the two must
/// use the same symbol.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals){
Environment env = null;
env = MUtils.mmpat((Zenletia.PHPCA.Maps.RequestEnvironment.SymbolAtoms.m8
),args,this.env);
return BindAndEvaluate(env,globals);
}
public Flowable BindAndEvaluate(Environment env,Globals globals){
Sexp head=(Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).lookupVariable(
        (Zenletia.PHPCA.Maps.RequestEnvironment.SymbolAtoms.m8
)).getHead();
Flowable frames=null;
Frame theFrame = PairFrame.nil;
// Only the first frame of the stream is adjoined; an empty stream makes the whole call return
// Compound.nil.
if((frames=z1293(head,theFrame,env,globals))!=KStream.theEmptyStream){
env=env.adjoin((Frame)frames.getHead());
return (Flowable)(EvaluateSolutions(env,globals));
}
else{
return (Flowable)(Compound.nil);
}
}
public Flowable EvaluateSolutions(Environment env,Globals globals){
// The shared CompoundSlotE is created on first use and reused by every later call.
Flowable solutions=(Zenletia.PHPCA.Maps.RequestEnvironment.RequestAtoms.CompoundSlotE!=
    null)?Zenletia.PHPCA.Maps.RequestEnvironment.RequestAtoms.CompoundSlotE:
(Zenletia.PHPCA.Maps.RequestEnvironment.RequestAtoms.CompoundSlotE=new Compound(
    (Sexp)(Compound.nil),((Compound)Compound.nil)));
Flowable matches=null;
matches=m294((Compound)(Compound)(solutions.getHead()),env,globals);
// An empty match is an error here, thrown with LetAtom, not an empty result.
if(KStream.theEmptyStream==matches){throw new OutOfTheLanguageException((Flowable)Zenletia.PHPCA.Maps.RequestEnvironment.RequestAtoms.LetAtom);}
if(solutions.isSingletonStream())
return (Flowable)(EvaluateSingleSolution(env.adjoin((Frame)matches.getHead()),globals));
// Each solution is handled by GenericInternalFunction with code 31 and the current env and
// globals.
return (Flowable)(solutions.flatmap((InternalFunction)new GenericInternalFunction(this,31,new object[]{env,globals})));
}
public Flowable EvaluateSingleSolution(Environment env,Globals globals){
Flowable result=null;
result=RunConditionals(env,globals);
return result;
}
public Flowable RunConditionals(Environment env,Globals globals){
((Flowable)env.lookupVariable((Zenletia.PHPCA.Maps.RequestEnvironment.SymbolAtoms.m36
)).flatmap((InternalFunction)new ifinternalfunction(4,3,this,env,globals))).forceAllSolutions();
return (Flowable)(z1299(env,globals));
}
}
}
