/*
 * Implements two interpreter closures in one class, chosen by the id given to the constructor. Id
 * 1 binds one argument, runs a fixed series of procedures from the environment, and answers TRUE
 * or FALSE by type-checking the head of a computed result. Id 0 checks an argument's functor,
 * binds its tail and the whole argument, then applies a procedure to it once or over every frame.
 * The call method is the callback that flatmap uses to re-enter this class with a label and saved
 * state.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft2_mtq {
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
[Serializable]
public class QueryClosure : ClosureAtom {
/// <summary>
/// For an argument list like (a) this returns a frame binding m34406 to a; for () or (a b) it
/// returns the empty stream, which apply treats as a failed match.
/// </summary>
public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
Frame f1 = PairFrame.nil;
if ((exp != Compound.nil)&&(exp.cdr == Compound.nil)) {
Frame frametoremove = f1.addBinding(new Binding(m33826.m34406,(Flowable)exp.car));
return frametoremove;
} else {
return KStream.theEmptyStream;
}
}//end method

/// <summary>
/// Runs in the environment extended with the argument frame; each step is forced so its effects
/// finish before later steps read the variables it defines.
/// </summary>
public Flowable ExecuteBody(Environment env, Globals globals) {
MUtils.the_sexecuting(m33826.z134403,env.lookupVariable(m33826.m34404)).apply((Compound)Compound.nil, (Flowable)null, globals).forceAllSolutions();
// TestHeadMatch reads the head of z134405, so this definition must come before that call.
env.defineVariable(m33826.z134405,env.lookupVariable(m33826.z134333).apply(((Sexp)env.lookupVariable(m33826.m34406)).crossCons(Compound.nil), null, globals)).forceAllSolutions();
MUtils.the_sexecuting(m33826.z134407,env.lookupVariable(m33826.m34404)).apply((Compound)Compound.nil, (Flowable)null, globals).forceAllSolutions();
MUtils.the_sexecuting(m33826.m34408,env.lookupVariable(m33826.m34404)).apply((Compound)Compound.nil, (Flowable)null, globals).forceAllSolutions();
env.defineVariable(m33826.z134409,TestHeadMatch(env, globals)).forceAllSolutions();
env.setVariable(m33826.z134409,(Flowable)env.lookupVariable(m33826.z134409)).forceAllSolutions();
return env.lookupVariable(m33826.z134409);
}//end method

/// <summary>
/// Only whether BindIfTypeMatch returns the empty stream matters; the frame it builds is discarded.
/// </summary>
public Flowable TestHeadMatch(Environment env, Globals globals) {
Sexp head = env.lookupVariable(m33826.z134405).getHead();
Flowable f1 = null;
if ((f1 = BindIfTypeMatch(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
return Globals.TRUE;
} else {
return Globals.FALSE;
}
}//end method

public Flowable BindIfTypeMatch(Sexp expr, Frame cframe, Environment env, Globals globals) {
if (AMHelper.isType(m33826.m34352,expr,env, globals)) {
cframe = cframe.addBinding(new Binding(m33826.z134409,(Flowable)expr));
} else {
return KStream.theEmptyStream;
}
return cframe;
}//end method

public Flowable ApplySingleValue(Compound exp, Environment env, Globals globals) {
Frame f1 = PairFrame.nil;
if ((exp != Compound.nil)&&(exp.cdr == Compound.nil)) {
return ExpandSolutions(exp.car, f1, env, globals);
} else {
return KStream.theEmptyStream;
}
}//end method

/// <summary>
/// Each frame from the functor check goes through call with label 0, which adds the m34334 binding
/// for the whole expression.
/// </summary>
public Flowable ExpandSolutions(Sexp exp, Frame cframe, Environment env, Globals globals) {
Flowable s1 = null;
s1 = CheckFunctorAndBind(exp, cframe, env, globals);
return s1.flatmap(new GenericInternalFunction(this, 0, new Object[] { exp, env, globals }));
}//end method

public Flowable BindValue(Sexp exp, Frame cframe, Environment env, Globals globals) {
cframe = cframe.addBinding(new Binding(m33826.m34334,exp));
return cframe;
}//end method

public Flowable CheckFunctorAndBind(Sexp exp, Frame cframe, Environment env, Globals globals) {
// A null result from the check gives the empty stream; otherwise the cdr of the checked compound
// is the argument list.
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, m33826.z134341))!=null) {
return BindTail(((Compound)exp).cdr, cframe, env, globals);
} else {
return KStream.theEmptyStream;
}
}//end method

public Flowable BindTail(Compound exp, Frame cframe, Environment env, Globals globals) {
return BindSegment(exp, exp, cframe, env, globals);
}//end method

public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
cframe = cframe.addBinding(new Binding(m33826.m34338,(Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
return cframe;
}//end method

/// <summary>
/// Reads m34334, so env must already hold a frame built by BindValue.
/// </summary>
public Flowable ApplyCrossCons(Environment env, Globals globals) {
return env.lookupVariable(m33826.z134333).apply(((Sexp)env.lookupVariable(m33826.m34334)).crossCons(Compound.nil), null, globals);
}//end method

/// <summary>
/// Label 0 expects state {exp, env, globals}; label 1 expects state {globals} and adjoins the head
/// of arg to this closure's environment.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg) {
Flowable valu = null;
switch (label) {
case 0:
valu = BindValue((Sexp)state[0],(Frame)arg, (Environment)state[1],(Globals)state[2]);
break;
case 1:
InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
valu = ApplyCrossCons(InternalFunction.addjoinresult, (Globals)state[0]);
break;
}
return valu;
}//end method
/// <summary>
/// Picks the branch of apply.
/// </summary>
int closureid=0;
public QueryClosure(int cid, Environment env, Globals globals): base(env) {
closureid=cid;
}//end constr

/// <summary>
/// When exp equals m33906, id 0 returns a stream over all frames and a failed match returns the
/// empty stream; otherwise only the first frame is used, and a failed match returns exp if it is a
/// SymbolAtom or throws.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
Flowable valu = null;
Flowable chk = null;
// Any other id leaves chk null, so the failure check is skipped and null is returned.
switch (closureid) {
case 1:
chk = BindSingleArgument(args, env, globals);
if (chk != KStream.theEmptyStream) {
valu = ExecuteBody(env.adjoin((Frame)chk.getHead()),globals);
}
break;

case 0:
chk = ApplySingleValue(args, env, globals);
if (chk != KStream.theEmptyStream) {
if ((exp!=m33826.m33906)) {
valu = ApplyCrossCons(env.adjoin((Frame)chk.getHead()),globals);
} else {
valu = chk.flatmap(new GenericInternalFunction(this, 1, new Object[] {globals}));
}
}
break;
}

if (chk == KStream.theEmptyStream) {
if (exp==m33826.m33906) {
valu = KStream.theEmptyStream;
} else {
if (exp is SymbolAtom) {
valu = exp;
} else {
throw new OutOfTheLanguageException(exp);
}
}
}

return valu;
}//end method

}//end generated class

}
