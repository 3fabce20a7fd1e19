/*
 * Each class is a callable closure that matches its argument list against pattern m8. It then
 * checks that the matched value is a compound whose functor passes WfeHelper's check against z127
 * and whose remaining elements have an exact count. When the shape fits, the elements are bound by
 * position into a frame, the frame is adjoined to the environment, and a result is produced from
 * that environment; otherwise Compound.nil is returned. Four classes return variable m52, while
 * ocifreestatement evaluates nested applications of looked-up functions. Each class chains three
 * methods in order: entry, functor check, positional binder.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using ST = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using Symbols = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq;

namespace Zenletia.PHPCA.Maps{
    
/// <summary>
/// Closure for ocifetchstatement, which requires exactly six arguments after the functor.
/// </summary>
[System.Serializable]
public class dummypackage_dummyclass_ocifetchstatement : ClosureAtom{
public dummypackage_dummyclass_ocifetchstatement(Environment env) : base(env){}
/// <summary>
/// Matches args against pattern m8 using the captured env and passes the resulting environment to
/// m250.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Environment matched = null;
matched = MUtils.mmpat(Symbols.xxxx.m8, args, env);
return m250(matched, globals);}
public Flowable m250(Environment env, Globals globals){
// Only the head of m8's value is inspected here.
Sexp Var_34 = env.lookupVariable(Symbols.xxxx.m8).getHead();
Flowable Var_35 = null;
Frame Var_36 = PairFrame.nil;
// m252 returns either a frame of bindings or the empty stream, so comparing against
// ST.theEmptyStream is how a shape mismatch is detected.
if ((Var_35 = m252(Var_34, Var_36, env, globals)) != ST.theEmptyStream){
// The head of the result is cast to Frame and adjoined, so the positional bindings become visible
// to the lookup below.
env = env.adjoin((Frame)Var_35.getHead());
// m52 is not among the names bound by z1251, so its value is found elsewhere in the environment
// the frame was adjoined to.
return env.lookupVariable(Symbols.xxxx.m52);  }
else
{
Var_35 = PairFrame.nil;
// A shape mismatch yields nil rather than an error.
return Compound.nil;  }
}
public Flowable m252(Sexp exp, Frame cframe, Environment env, Globals globals){
// The check returns null when the functor does not match; on success only the cdr, the arguments
// after the functor, goes to the binder.
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.xxxx.z127)) != null)return z1251(((Compound)exp).cdr, cframe, env, globals);
return ST.theEmptyStream;}
public Flowable z1251(Compound exp, Frame cframe, Environment env, Globals globals){
// With exactly six arguments, (op a b c d e g) binds a to m20, b to z121, c to m22, d to z123, e
// to m24 and g to m40. Five or seven arguments fall through to the empty stream.
if (exp.Length() == 6){
// Each step binds the current car and then advances exp by one cdr, so the binding order follows
// argument position.
cframe = cframe.addBinding(new Binding(Symbols.xxxx.m20, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.z121, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.m22, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.z123, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.m24, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.m40, (Flowable)exp.car));
exp = exp.cdr;
return cframe;}
return ST.theEmptyStream;}
}
/// <summary>
/// Closure for ocifreecollection. It follows the same flow as ocifetchstatement but requires
/// exactly two arguments after the functor.
/// </summary>
[System.Serializable]
public class dummypackage_dummyclass_ocifreecollection : ClosureAtom{
public dummypackage_dummyclass_ocifreecollection(Environment env) : base(env){}
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Environment matched = null;
matched = MUtils.mmpat(Symbols.xxxx.m8, args, env);
return z1257(matched, globals);}
public Flowable z1257(Environment env, Globals globals){
Sexp Var_53 = env.lookupVariable(Symbols.xxxx.m8).getHead();
Flowable Var_54 = null;
Frame Var_55 = PairFrame.nil;
if ((Var_54 = z1259(Var_53, Var_55, env, globals)) != ST.theEmptyStream){
env = env.adjoin((Frame)Var_54.getHead());
return env.lookupVariable(Symbols.xxxx.m52);  }
else
{
Var_54 = PairFrame.nil;
return Compound.nil;  }
}
public Flowable z1259(Sexp exp, Frame cframe, Environment env, Globals globals){
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.xxxx.z127)) != null)return m258(((Compound)exp).cdr, cframe, env, globals);
return ST.theEmptyStream;}
public Flowable m258(Compound exp, Frame cframe, Environment env, Globals globals){
// For (op h c), h is bound to m20 and c to z149. Any other count returns the empty stream, and
// z1257 then returns nil.
if (exp.Length() == 2){
cframe = cframe.addBinding(new Binding(Symbols.xxxx.m20, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.z149, (Flowable)exp.car));
exp = exp.cdr;
return cframe;}
return ST.theEmptyStream;}
}
/// <summary>
/// Closure for ocifreecursor, the same shape as ocifreecollection: two arguments bound to m20 and
/// z149.
/// </summary>
[System.Serializable]
public class dummypackage_dummyclass_ocifreecursor : ClosureAtom{
public dummypackage_dummyclass_ocifreecursor(Environment env) : base(env){}
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Environment matched = null;
matched = MUtils.mmpat(Symbols.xxxx.m8, args, env);
return m264(matched, globals);}
public Flowable m264(Environment env, Globals globals){
Sexp Var_95 = env.lookupVariable(Symbols.xxxx.m8).getHead();
Flowable Var_96 = null;
Frame Var_97 = PairFrame.nil;
if ((Var_96 = m266(Var_95, Var_97, env, globals)) != ST.theEmptyStream){
env = env.adjoin((Frame)Var_96.getHead());
return env.lookupVariable(Symbols.xxxx.m52);  }
else
{
Var_96 = PairFrame.nil;
return Compound.nil;  }
}
public Flowable m266(Sexp exp, Frame cframe, Environment env, Globals globals){
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.xxxx.z127)) != null)return z1265(((Compound)exp).cdr, cframe, env, globals);
return ST.theEmptyStream;}
public Flowable z1265(Compound exp, Frame cframe, Environment env, Globals globals){
if (exp.Length() == 2){
cframe = cframe.addBinding(new Binding(Symbols.xxxx.m20, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.z149, (Flowable)exp.car));
exp = exp.cdr;
return cframe;}
return ST.theEmptyStream;}
}
/// <summary>
/// Closure for ocifreedesc, which also binds two arguments to m20 and z149 before returning m52.
/// </summary>
[System.Serializable]
public class dummypackage_dummyclass_ocifreedesc : ClosureAtom{
public dummypackage_dummyclass_ocifreedesc(Environment env) : base(env){}
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Environment matched = null;
matched = MUtils.mmpat(Symbols.xxxx.m8, args, env);
return z1271(matched, globals);}
public Flowable z1271(Environment env, Globals globals){
Sexp Var_137 = env.lookupVariable(Symbols.xxxx.m8).getHead();
Flowable Var_138 = null;
Frame Var_139 = PairFrame.nil;
if ((Var_138 = z1273(Var_137, Var_139, env, globals)) != ST.theEmptyStream){
env = env.adjoin((Frame)Var_138.getHead());
return env.lookupVariable(Symbols.xxxx.m52);  }
else
{
Var_138 = PairFrame.nil;
return Compound.nil;  }
}
public Flowable z1273(Sexp exp, Frame cframe, Environment env, Globals globals){
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.xxxx.z127)) != null)return m272(((Compound)exp).cdr, cframe, env, globals);
return ST.theEmptyStream;}
public Flowable m272(Compound exp, Frame cframe, Environment env, Globals globals){
if (exp.Length() == 2){
cframe = cframe.addBinding(new Binding(Symbols.xxxx.m20, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.z149, (Flowable)exp.car));
exp = exp.cdr;
return cframe;}
return ST.theEmptyStream;}
}
/// <summary>
/// Closure for ocifreestatement. It binds two arguments like the other free closures but computes
/// its result in z1281 instead of reading m52.
/// </summary>
[System.Serializable]
public class dummypackage_dummyclass_ocifreestatement : ClosureAtom{
public dummypackage_dummyclass_ocifreestatement(Environment env) : base(env){}
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Environment matched = null;
matched = MUtils.mmpat(Symbols.xxxx.m8, args, env);
return m278(matched, globals);}
public Flowable m278(Environment env, Globals globals){
Sexp Var_195 = env.lookupVariable(Symbols.xxxx.m8).getHead();
Flowable Var_196 = null;
Frame Var_197 = PairFrame.nil;
if ((Var_196 = m280(Var_195, Var_197, env, globals)) != ST.theEmptyStream){
env = env.adjoin((Frame)Var_196.getHead());
// z1281 is called only after the frame is adjoined, because it reads z149, the second argument
// bound by z1279.
return z1281(env, globals);  }
else
{
Var_196 = PairFrame.nil;
return Compound.nil;  }
}
public Flowable z1281(Environment env, Globals globals){
// Applies m30 to a one-element list holding z1163's value, then applies z129 to a one-element list
// holding that result. The outcome is discarded after forceAllSolutions, so this step runs for its
// effect and finishes before the return expression is built.
env.lookupVariable(Symbols.xxxx.z129).apply(env.lookupVariable(Symbols.xxxx.m30).apply(env.lookupVariable(Symbols.xxxx.z1163).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil), null, globals).forceAllSolutions();
// Evaluates m34((z135(m36(z149), m282), z139())). m36 gets the bound second argument, z135 gets
// that result plus the constant m282, and z139 is called with an empty argument list. m34's result
// is returned.
return env.lookupVariable(Symbols.xxxx.m34).apply(env.lookupVariable(Symbols.xxxx.z135).apply(env.lookupVariable(Symbols.xxxx.m36).apply(env.lookupVariable(Symbols.xxxx.z149).crossCons((Flowable)Compound.nil), null, globals).crossCons(((Sexp)Symbols.xxxxx.m282).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.xxxx.z139).apply((Compound)Compound.nil, null, globals).crossCons((Flowable)Compound.nil)), null, globals);}
public Flowable m280(Sexp exp, Frame cframe, Environment env, Globals globals){
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.xxxx.z127)) != null)return z1279(((Compound)exp).cdr, cframe, env, globals);
return ST.theEmptyStream;}
public Flowable z1279(Compound exp, Frame cframe, Environment env, Globals globals){
// Uses the same two-argument rule: for (op h s), h goes to m20 and s to z149, which z1281 later
// passes to m36.
if (exp.Length() == 2){
cframe = cframe.addBinding(new Binding(Symbols.xxxx.m20, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(Symbols.xxxx.z149, (Flowable)exp.car));
exp = exp.cdr;
return cframe;}
return ST.theEmptyStream;}
}
}
