/*
 * Holds evaluation bodies for a runtime closure. Most methods look up functions in the environment
 * by key, apply them to argument lists built with crossCons, and either drain the resulting stream
 * with forceAllSolutions for its effects or return it without forcing. m94 and z193 work as a
 * pair: m94 passes the expression through WfeHelper.wfeFunctorCheckExpression with key m24 and
 * hands the argument list to z193, which binds four variables into the frame. Two static list
 * fields, m70 and z175, are built on first use and then shared by every later call.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.transformations;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Maps
{
    public partial class dummypackage_dummyclass_header : ClosureAtom{

    /// <summary>
    /// Runs one call for its effects, then returns a second, unforced stream.
    /// </summary>
    public Flowable m96(Environment env, Globals globals) { 
// Argument lists are built as a.crossCons(b.crossCons(Compound.nil)), giving the two-element list
// (a b). The m70 field is filled with a one-element list the first time it is null and reused
// afterwards, so every call shares that Compound. forceAllSolutions drains the stream here, so its
// effects finish before the return expression runs, and its result is discarded.
env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(null == pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 ? pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 = new Compound(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169, Compound.nil) : pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70, null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36).crossCons(Compound.nil), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).forceAllSolutions();
// The stream is returned unforced, so the caller decides how many solutions to pull. The cached
// m70 list is reused but paired with m98, and the second argument wraps the value of z141 rather
// than m36.
return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z197).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(null == pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 ? pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70 = new Compound(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169, Compound.nil) : pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m70, null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m98).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z141).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
}
/// <summary>
/// Matches exp against functor key m24 and binds its arguments into cframe.
/// </summary>
public Flowable m94(Sexp exp, Frame cframe, Environment env, Globals globals) { 
// A null result from the check means no match and yields the empty stream. Otherwise the cdr drops
// the head, so z193 receives only the argument list.
if ((null != (exp = WfeHelper.wfeFunctorCheckExpression(exp,pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m24)))) return z193(((Compound)exp).cdr, cframe, env, globals); return KStream.theEmptyStream;
}
/// <summary>
/// Binds a four-element argument list to the variables m20, m36, z137 and z141, in that order.
/// </summary>
public Flowable z193(Compound exp, Frame cframe, Environment env, Globals globals) { 
// The loop body runs at most once: it either returns or reaches break.
while(true){
// Only a list of exactly four elements matches. For example, (a b c d) binds m20=a, m36=b, z137=c
// and z141=d, while (a b c) or (a b c d e) falls through to the empty stream. Each addBinding
// result is reassigned to cframe, so the final frame carries all four bindings.
if ((exp.Length() == 4)){
cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m20, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z137, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z141, (Flowable)exp.car));
exp = exp.cdr;
 // The extended frame itself is returned as the Flowable result.
 return cframe;}
 break;} return KStream.theEmptyStream;
}
/// <summary>
/// Runs three steps for their effects and returns the fourth unforced. The order matters, because
/// each forced step completes before the next starts.
/// </summary>
public Flowable m92(Environment env, Globals globals) { 
// Applies z187 to a one-element list holding the value of z137, and forces it.
env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z187).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z137).crossCons(Compound.nil), null, globals).forceAllSolutions();
// Maps every element of the z177 stream through an ifinternalfunction built with this instance and
// the pair (16, 15), and forces it.
env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177).flatmap(new ifinternalfunction(16, 15, (Ifable)this, env, globals)).forceAllSolutions();
// Calls m26 with an empty argument list.
env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(Compound.nil, null, globals).forceAllSolutions();
// Maps z177 again through a second ifinternalfunction, (18, 17), this time without forcing.
return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177).flatmap(new ifinternalfunction(18, 17, (Ifable)this, env, globals));
}
/// <summary>
/// Follows the same four steps as m92. The only difference is the integer pairs handed to
/// ifinternalfunction: (12, 11) and then (14, 13).
/// </summary>
public Flowable m86(Environment env, Globals globals) { 
env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z187).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z137).crossCons(Compound.nil), null, globals).forceAllSolutions();
env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177).flatmap(new ifinternalfunction(12, 11, (Ifable)this, env, globals)).forceAllSolutions();
env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(Compound.nil, null, globals).forceAllSolutions();
return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177).flatmap(new ifinternalfunction(14, 13, (Ifable)this, env, globals));
}
/// <summary>
/// Forces one nested call, then returns a deeper nested call without forcing it.
/// </summary>
public Flowable z191(Environment env, Globals globals) { 
// Applies m26 to a single argument: the result of m66 applied to the list (value of z167, m68).
env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
// Builds the first argument by applying m30 three times around m12. The cached z175 list is passed
// to m12 with m76, and the outer layers add z169 and then z171. The second argument is m34 applied
// to (z135 of m36's value, m72).
return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(null == pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 ? pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 = new Compound(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m74, Compound.nil) : pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175, null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m76).crossCons(Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169).crossCons(Compound.nil)), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36).crossCons(Compound.nil), null, globals).crossCons(((Sexp)pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
}
}
}
