/*
 * Defines closure atoms and two type constructors for an interpreter runtime. Each constructor
 * binds itself in an environment under its type symbol, matches argument lists against expected
 * types, and, when its body runs, binds a set of closures into that environment. Each closure atom
 * picks a behaviour from the id it was built with. It then either requires an empty argument list
 * or matches one argument into a frame, adjoins that frame to the environment it captured, and
 * runs a small body that reads, writes or calls environment variables. Closures share state only
 * through those variables: for example, z18001 and z17997 are written by one closure and read by
 * another.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures8 {
/// <summary>
/// Behaviour by closureid: ids 0 and 2 take no arguments and return z17997; id 1 takes one argument
/// of type m8030 and applies the value in z18025; id 3 takes one argument of type m8042 and stores
/// it in z18003.
/// </summary>
[Serializable]
public class TypedVariableAtom : ClosureAtom {
/// <summary>
/// Succeeds only for a list of exactly one element that passes the m8042 type test, returning a
/// frame that binds m8038 to it. Any other input gives the empty stream; for example, (x y) fails
/// on length before any type test.
/// </summary>
public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
Frame frame1 = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil){
if(AMHelper.isType(SymbolTable2.m8042, exp.car, env, globals)){
frame1 = frame1.addBinding(new Binding(SymbolTable2.m8038, ((Flowable) exp.car)));
}
else
{ return KStream.theEmptyStream; }
return frame1;
}
else
{ return KStream.theEmptyStream; }
}
/// <summary>
/// Runs with the MatchSingleArgument frame adjoined, so m8038 resolves to the matched argument,
/// which is then written to z18003.
/// </summary>
public Flowable SaveValue(Environment env, Globals globals) {
return env.setVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8038));
}
public Flowable ReadValue(Environment env, Globals globals) {
return env.lookupVariable(SymbolTable2.z17997);
}
/// <summary>
/// Same shape as MatchSingleArgument, but tests against m8030 and binds m8028. InvokeStoredValue
/// never reads that binding, so this match acts only as a type guard.
/// </summary>
public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals) {
Frame frame1 = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil){
if(AMHelper.isType(SymbolTable2.m8030, exp.car, env, globals)){
frame1 = frame1.addBinding(new Binding(SymbolTable2.m8028, ((Flowable) exp.car)));
}
else
{ return KStream.theEmptyStream; }
return frame1;
}
else
{ return KStream.theEmptyStream; }
}
/// <summary>
/// Applies whatever z18025 holds to an empty argument list with a null exp, so that value must be
/// callable.
/// </summary>
public Flowable InvokeStoredValue(Environment env, Globals globals) {
return env.lookupVariable(SymbolTable2.z18025).apply(Compound.nil, (Flowable)null, globals);
}
public Flowable LoadResult(Environment env, Globals globals) {
return env.lookupVariable(SymbolTable2.z17997);
}


/// <summary>
/// Fixed at construction by the defining code and used only to pick a branch in apply; ids 0 to 3
/// have branches.
/// </summary>
private int closureid = 0;

public TypedVariableAtom(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

/// <summary>
/// aux holds the match outcome: a frame stream on success, or KStream.theEmptyStream on failure.
/// The no-argument branches use PairFrame.nil, so their bodies run with no new bindings.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
 Flowable result = null;
 Flowable aux = null;

switch(closureid) {
case 3: aux = MatchSingleArgument(args, env, globals);
	if(aux != KStream.theEmptyStream)
            result = SaveValue(env.adjoin((Frame) aux.getHead()), globals); 
	break;
case 2:
	if(args == Compound.nil){
	    aux = PairFrame.nil;
            result = ReadValue(env.adjoin((Frame) aux.getHead()), globals); 
	} else
	    aux = KStream.theEmptyStream;
	break;
case 1: aux = MatchTypedArgument(args, env, globals);
	if(aux != KStream.theEmptyStream)
            result = InvokeStoredValue(env.adjoin((Frame) aux.getHead()), globals); 
	break;
case 0:
	if(args == Compound.nil){
	    aux = PairFrame.nil;
            result = LoadResult(env.adjoin((Frame) aux.getHead()), globals); 
	} else
	    aux = KStream.theEmptyStream;
	break;
}

 // On a failed match, exp decides the result: m7956 yields the empty stream, any other symbol is
 // returned unchanged, and anything else raises OutOfTheLanguageException. An id outside 0 to 3
 // leaves aux null, so this is skipped and null is returned.
 if(aux == KStream.theEmptyStream)
    if (exp == SymbolTable2.m7956) { result = KStream.theEmptyStream; }
    else if (exp is SymbolAtom)  result = exp;
    else throw new OutOfTheLanguageException(exp);

 return result;
}
}
/// <summary>
/// Behaviour by closureid: 0 assigns its single argument to z17997, 1 returns FALSE for an empty
/// argument list, 2 returns z18001, and 3 stores its single argument in z18001. Ids 3 and 2
/// therefore act as a setter and getter over one variable.
/// </summary>
[Serializable]
public class VariableBinderAtom : ClosureAtom {
/// <summary>
/// Accepts exactly one argument of any type and binds it to z18017. MatchBinding below does the
/// same with m7998.
/// </summary>
public Flowable MatchArgument(Compound exp, Environment env, Globals globals) {
Frame frame1 = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil){
frame1 = frame1.addBinding(new Binding(SymbolTable2.z18017, ((Flowable) exp.car)));
return frame1;
}
else
{ return KStream.theEmptyStream; }
}
public Flowable StoreValue(Environment env, Globals globals) {
return env.setVariable(SymbolTable2.z18001, env.lookupVariable(SymbolTable2.z18017));
}
public Flowable ReadBinding(Environment env, Globals globals) {
return env.lookupVariable(SymbolTable2.z18001);
}
public Flowable ReturnFalse(Environment env, Globals globals) {
return Globals.FALSE;
}
public Flowable MatchBinding(Compound exp, Environment env, Globals globals) {
Frame frame1 = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil){
frame1 = frame1.addBinding(new Binding(SymbolTable2.m7998, ((Flowable) exp.car)));
return frame1;
}
else
{ return KStream.theEmptyStream; }
}
/// <summary>
/// Overwrites z17997. RecordTypeConstructor.execbody initialises that variable from z18085, and
/// TypedVariableAtom ids 0 and 2 return it.
/// </summary>
public Flowable AssignValue(Environment env, Globals globals) {
return env.setVariable(SymbolTable2.z17997, env.lookupVariable(SymbolTable2.m7998));
}


private int closureid = 0;

public VariableBinderAtom(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

public override Flowable apply(Compound args, Flowable exp, Globals globals) {
 Flowable result = null;
 Flowable aux = null;

switch(closureid) {
case 3: aux = MatchArgument(args, env, globals);
	if(aux != KStream.theEmptyStream)
            result = StoreValue(env.adjoin((Frame) aux.getHead()), globals); 
	break;
case 2:
	if(args == Compound.nil){
	    aux = PairFrame.nil;
            result = ReadBinding(env.adjoin((Frame) aux.getHead()), globals); 
	} else
	    aux = KStream.theEmptyStream;
	break;
case 1:
	if(args == Compound.nil){
	    aux = PairFrame.nil;
            result = ReturnFalse(env.adjoin((Frame) aux.getHead()), globals); 
	} else
	    aux = KStream.theEmptyStream;
	break;
case 0: aux = MatchBinding(args, env, globals);
	if(aux != KStream.theEmptyStream)
            result = AssignValue(env.adjoin((Frame) aux.getHead()), globals); 
	break;
}

 if(aux == KStream.theEmptyStream)
    if (exp == SymbolTable2.m7956) { result = KStream.theEmptyStream; }
    else if (exp is SymbolAtom)  result = exp;
    else throw new OutOfTheLanguageException(exp);

 return result;
}
}
/// <summary>
/// Registered with z18125. Matches a two-element argument list: first a value of type z17949, which
/// is the type MemberTypeConstructor registers, then a value of type z17993, which is this
/// constructor's own type.
/// </summary>
[Serializable]
public class RecordTypeConstructor : TypeConstructor {

/// <summary>
/// Binds functor to a new instance. The constructor also defines z17993 in the same env, so one
/// call creates two bindings.
/// </summary>
public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals) {
return env.defineVariable(functor, (Flowable) new RecordTypeConstructor(env, globals));
}

/// <summary>
/// Every closure created here captures env, so names defined later in this method are visible to
/// them when they run. Order still matters for copies: z18001, z18003 and z18005 take the current
/// values of m8002, m8004 and m8006, which must already be bound.
/// </summary>
public override void execbody(Environment env, Globals globals) {

env.defineVariable(SymbolTable2.m7994, (Flowable) new VariableBinderAtom(0, env, globals));
env.defineVariable(SymbolTable2.z18001, env.lookupVariable(SymbolTable2.m8002));
env.defineVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8004));
env.defineVariable(SymbolTable2.z18005, env.lookupVariable(SymbolTable2.m8006));
env.defineVariable(SymbolTable2.z18007, (Flowable) new VariableBinderAtom(1, env, globals));
env.defineVariable(SymbolTable2.m8010, (Flowable) new VariableBinderAtom(2, env, globals));
env.defineVariable(SymbolTable2.z18013, (Flowable) new VariableBinderAtom(3, env, globals));
env.defineVariable(SymbolTable2.m8020, (Flowable) new TypedVariableAtom(0, env, globals));
env.defineVariable(SymbolTable2.z18023, (Flowable) new TypedVariableAtom(1, env, globals));
env.defineVariable(SymbolTable2.z18031, (Flowable) new TypedVariableAtom(2, env, globals));
env.defineVariable(SymbolTable2.m8034, (Flowable) new TypedVariableAtom(3, env, globals));
env.defineVariable(SymbolTable2.z18043, (Flowable) new AssignClosure(0, env, globals));
env.defineVariable(SymbolTable2.m8046, (Flowable) new AssignClosure(1, env, globals));
env.defineVariable(SymbolTable2.m8052, (Flowable) new AssignClosure(2, env, globals));
env.defineVariable(SymbolTable2.z18055, (Flowable) new AssignClosure(3, env, globals));
env.defineVariable(SymbolTable2.m8062, (Flowable) new TypeCheckClosure(0, env, globals));
env.defineVariable(SymbolTable2.z18071, (Flowable) new TypeCheckClosure(2, env, globals));
env.defineVariable(SymbolTable2.m8074, (Flowable) new TypeCheckClosure(3, env, globals));
env.defineVariable(SymbolTable2.z18081, (Flowable) new RuleClosure(0, env, globals));
env.defineVariable(SymbolTable2.m8084, (Flowable) Globals.FALSE);
// z17997 starts as the result of calling the z18085 value with no arguments.
env.defineVariable(SymbolTable2.z17997, env.lookupVariable(SymbolTable2.z18085).apply(Compound.nil, (Flowable)null, globals));
env.defineVariable(SymbolTable2.m8086, (Flowable) new RuleClosure(1, env, globals));
env.defineVariable(SymbolTable2.m8090, (Flowable) Globals.TRUE);
env.defineVariable(SymbolTable2.z18091, (Flowable) new RuleClosure(2, env, globals));
env.defineVariable(SymbolTable2.z18103, (Flowable) new RuleClosure(3, env, globals));
// Runs RuleClosure 1 on a one-element list holding z17997 and forces all of its solutions
// immediately. Names defined after this line, such as z17957 and the type guards, are not yet
// bound while it runs.
env.lookupVariable(SymbolTable2.m8086).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(Compound.nil), (Flowable)null, globals).forceAllSolutions();
env.defineVariable(SymbolTable2.z17957, (Flowable) new PageClosure(0, env, globals));
env.defineVariable(SymbolTable2.z17943, (Flowable) new PageClosure(1, env, globals));
env.defineVariable(SymbolTable2.z17943, (Flowable) new PageClosure(2, env, globals));
env.defineVariable(SymbolTable2.z17943, (Flowable) new PageClosure(3, env, globals));
env.defineVariable(SymbolTable2.m8148, (Flowable) new TypeGuardClosure2(0, env, globals));
env.defineVariable(SymbolTable2.z18151, (Flowable) new TypeGuardClosure2(1, env, globals));
env.defineVariable(SymbolTable2.m8156, (Flowable) new TypeGuardClosure2(2, env, globals));
env.defineVariable(SymbolTable2.z18159, (Flowable) new TypeGuardClosure2(3, env, globals));
env.defineVariable(SymbolTable2.z18159, (Flowable) new ValueListClosure(0, env, globals));
env.defineVariable(SymbolTable2.z18151, (Flowable) new ValueListClosure(1, env, globals));

}

/// <summary>
/// Returns a frame binding z17989 to the first element and z17991 to the second. Any length other
/// than 2, or a failed type test on either element, gives the empty stream.
/// </summary>
public override Flowable match(Compound exp, Environment env, Globals globals) {
Frame frame1 = PairFrame.nil;
if(exp.Length() == 2){
if(AMHelper.isType(SymbolTable2.z17949, exp.car, env, globals)){
frame1 = frame1.addBinding(new Binding(SymbolTable2.z17989, ((Flowable) exp.car)));
}
else
{ return KStream.theEmptyStream; }
exp = exp.cdr;
if(AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals)){
frame1 = frame1.addBinding(new Binding(SymbolTable2.z17991, ((Flowable) exp.car)));
}
else
{ return KStream.theEmptyStream; }
exp = exp.cdr;
return frame1;
}
else
{ return KStream.theEmptyStream; }
}

/// <summary>
/// Also defines z17993 in e to this object, so the constructor can be found by its type name.
/// </summary>
public RecordTypeConstructor(Environment e, Globals g) : base(SymbolTable2.z18125) {
env = e;
globals = g;
type = SymbolTable2.z17993;
e.defineVariable(SymbolTable2.z17993, this);
}
}
/// <summary>
/// Behaviour by closureid: 0 takes one argument of type z17949 and returns FALSE; 1 takes one
/// argument that is the bare m7978 form and returns TRUE; 2 takes no arguments and returns
/// Literals.PrivateKeyword.
/// </summary>
[Serializable]
public class MemberCheckAtom : ClosureAtom {
public Flowable GetConstant(Environment env, Globals globals) {
return Literals.PrivateKeyword;
}
public Flowable MatchListArgument(Compound exp, Environment env, Globals globals) {
Frame frame1 = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil){
return CheckFunctor(exp.car, frame1, env, globals);
}
else
{ return KStream.theEmptyStream; }
}
/// <summary>
/// A null result from wfeFunctorCheckExpression counts as a failed match. Otherwise the checked
/// expression's cdr must be empty, so only m7978 with no arguments of its own matches.
/// </summary>
public Flowable CheckFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
  if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,
                                          SymbolTable2.m7978
                                         )) != null)
    return ReturnFrameIfNil(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable ReturnFrameIfNil(Compound exp, Frame cframe, Environment env, Globals globals) {
if(exp == Compound.nil)
return cframe;
else
  return KStream.theEmptyStream;
}
public Flowable ReturnTrue(Environment env, Globals globals) {
return Globals.TRUE;
}
/// <summary>
/// Only the type test matters here; nothing is bound, so ReturnFalse runs with no new bindings.
/// </summary>
public Flowable MatchTypeArgument(Compound exp, Environment env, Globals globals) {
Frame frame1 = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil){
if(AMHelper.isType(SymbolTable2.z17949, exp.car, env, globals)){
}
else
{ return KStream.theEmptyStream; }
return frame1;
}
else
{ return KStream.theEmptyStream; }
}
public Flowable ReturnFalse(Environment env, Globals globals) {
return Globals.FALSE;
}
/// <summary>
/// Callback for the flatmap in apply id 1. Label 0 adjoins the frame and returns TRUE, using the
/// globals stored in state[0]; any other label returns null. The adjoined environment passes
/// through the static InternalFunction.addjoinresult, which all callers share.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{ Flowable result = null;
 switch(label) {
case 0: InternalFunction.addjoinresult = this.env.adjoin((Frame) arg.getHead());
               result = ReturnTrue(InternalFunction.addjoinresult, (Globals) state[0]);
               break;

} return result;
  }


private int closureid = 0;

public MemberCheckAtom(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

public override Flowable apply(Compound args, Flowable exp, Globals globals) {
 Flowable result = null;
 Flowable aux = null;

switch(closureid) {
case 2:
	if(args == Compound.nil){
	    aux = PairFrame.nil;
            result = GetConstant(env.adjoin((Frame) aux.getHead()), globals); 
	} else
	    aux = KStream.theEmptyStream;
	break;
case 1: aux = MatchListArgument(args, env, globals);
	if(aux != KStream.theEmptyStream) {
	 // When exp is m7956, the result stays a stream, with TRUE produced through call label 0 for
	 // the frame. Otherwise TRUE is returned directly.
	 if (exp != SymbolTable2.m7956)
            result = ReturnTrue(env.adjoin((Frame) aux.getHead()), globals); 
	else
				 result = aux.flatmap(new GenericInternalFunction(this, 0,
				                          new Object[] { globals }));
	} break;
case 0: aux = MatchTypeArgument(args, env, globals);
	if(aux != KStream.theEmptyStream)
            result = ReturnFalse(env.adjoin((Frame) aux.getHead()), globals); 
	break;
}

 if(aux == KStream.theEmptyStream)
    if (exp == SymbolTable2.m7956) { result = KStream.theEmptyStream; }
    else if (exp is SymbolAtom)  result = exp;
    else throw new OutOfTheLanguageException(exp);

 return result;
}
}
/// <summary>
/// Type constructor that accepts no arguments and defines its type z17949 in the environment. Its
/// body binds the MemberCheckAtom closures.
/// </summary>
[Serializable]
public class MemberTypeConstructor : TypeConstructor {

public static Flowable DefineTypeConstructor(SymbolAtom functor, Environment env, Globals globals) {
return env.defineVariable(functor, (Flowable) new MemberTypeConstructor(env, globals));
}

public override void execbody(Environment env, Globals globals) {

// Ids 0 and 1 are both defined under the name z17943, in that order.
env.defineVariable(SymbolTable2.z17943, (Flowable) new MemberCheckAtom(0, env, globals));
env.defineVariable(SymbolTable2.z17943, (Flowable) new MemberCheckAtom(1, env, globals));
env.defineVariable(SymbolTable2.z17957, (Flowable) new MemberCheckAtom(2, env, globals));

}

/// <summary>
/// Only an empty argument list matches, giving an empty frame; any argument yields the empty
/// stream.
/// </summary>
public override Flowable match(Compound exp, Environment env, Globals globals) {
Frame frame1 = PairFrame.nil;
if(exp == Compound.nil)
  return frame1;
else
  return KStream.theEmptyStream;
}

/// <summary>
/// The symbol given to the base is m7978, the same one MemberCheckAtom.CheckFunctor checks for. The
/// type z17949 is what RecordTypeConstructor.match and MemberCheckAtom id 0 test arguments against.
/// </summary>
public MemberTypeConstructor(Environment e, Globals g) : base(SymbolTable2.m7978) {
env = e;
globals = g;
type = SymbolTable2.z17949;
e.defineVariable(SymbolTable2.z17949, this);
}
}
}
