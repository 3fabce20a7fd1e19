/*
 * Evaluator closure that matches its argument list against two shapes of an m24 form and then
 * builds nested calls through functions it looks up in the environment. apply binds the arguments
 * under m8. EvaluateFirstMatch then picks one of two forms: the two-argument form (m20, z121)
 * feeds a conditional on m36 handled by ifmethod labels 33 and 34, and the three-argument form
 * (m20, m588, z1589) takes a longer path. That path first stores a value in m28 chosen by m36
 * (labels 35 and 36), then DispatchStatement compares z1589 with NameAtom, TypeAtom and SizeAtom,
 * each either bare or wrapped once in an m42 form. Each match leads to a branch that passes
 * FileNameAtom, ContentTypeAtom or ContentLengthAtom, along with values derived from m28,
 * FilesAtom and m588, to m518. Matchers return KStream.theEmptyStream for no match or a frame for
 * success, and deferred work comes back through call and ifmethod by integer label.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Maps {
/// <summary>
/// Closure atom whose work starts in apply and continues in call and ifmethod, selected by the
/// labels this instance passes with itself to GenericPromise, GenericInternalFunction and
/// ifinternalfunction.
/// </summary>
[System.Serializable]
public class dummypackage_dummyclass__FILES : ClosureAtom {
/// <summary>
/// The captured env is what apply matches arguments against, not the caller's environment.
/// </summary>
public dummypackage_dummyclass__FILES(Environment env)
: base(env)
{
}
/// <summary>
/// exp is not used; the result is the stream of the selected branch, or Compound.nil when neither
/// m24 form matches.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Environment env = null;
// mmpat binds the whole argument list to m8 on top of this.env, so later lookups see both the
// captured bindings and m8.
env = MUtils.mmpat(RequestEnvironment.SymbolAtoms.m8, args, this.env);
return EvaluateFirstMatch(env, globals);
}
/// <summary>
/// The two-argument form is tried before the three-argument form; since each binder checks an exact
/// Length, at most one can succeed for a given expression.
/// </summary>
public Flowable EvaluateFirstMatch(Environment env, Globals globals)
{
// Only the first value bound to m8 is inspected; further solutions are ignored.
Sexp exp = env.lookupVariable(RequestEnvironment.SymbolAtoms.m8).getHead();
Flowable cstream = null;
Frame cframe = PairFrame.nil;
// A non-empty result holds a frame binding m20 and z121; its head is adjoined so later lookups see
// those bindings.
if((cstream = MatchTwoArgumentForm(exp, cframe, env, globals)) != KStream.theEmptyStream) {
env = env.adjoin((Frame)cstream.getHead());
// The value of m36 picks ifmethod label 34 or 33; both apply z171 to an m32 value built with
// FilesAtom and to z173 of z121, and differ only in how the first argument of that m32 call is
// obtained.
return env.lookupVariable(RequestEnvironment.SymbolAtoms.m36).flatmap(new ifinternalfunction(34, 33, this, env, globals));
}
else if((cstream = MatchThreeArgumentForm(exp, cframe, env, globals)) != KStream.theEmptyStream) {
// The frame binds m20, m588 and z1589, which the rest of the three-argument path reads.
env = env.adjoin((Frame)cstream.getHead());
return EvaluateSelectedPattern(env, globals);
}
else {
// Neither form matched, so the closure yields Compound.nil rather than throwing.
cstream = PairFrame.nil;
return Compound.nil;
};
}
/// <summary>
/// Introduces m28 by applying BindSingleArgument to the head of a cached list, then runs the body
/// once per value of that list.
/// </summary>
public Flowable EvaluateSelectedPattern(Environment env, Globals globals)
{
// The list is created on first use and then reused from a shared slot, so later calls see the same
// object.
if(RequestEnvironment.RequestAtoms.CompoundSlotE == null) RequestEnvironment.RequestAtoms.CompoundSlotE = new Compound(Compound.nil, Compound.nil);
Flowable m = (Flowable)RequestEnvironment.RequestAtoms.CompoundSlotE;
Flowable nCstream = this.BindSingleArgument((Compound)m.getHead(), env, globals);
// BindSingleArgument yields the empty stream for anything but a one-element list, and that case is
// raised as OutOfTheLanguageException tagged with LetAtom.
if(KStream.theEmptyStream == nCstream) throw new OutOfTheLanguageException(RequestEnvironment.RequestAtoms.LetAtom);
// For a single value the body runs directly; otherwise flatmap resumes through call label 3, which
// rebinds m28 for each element.
if(m.isSingletonStream()) return RunPreparedBody(env.adjoin((Frame)nCstream.getHead()), globals);
else return m.flatmap(new GenericInternalFunction(this, 3, new object[] {env,globals}));
}
/// <summary>
/// Single entry into the body shared by the direct path and call label 3.
/// </summary>
public Flowable RunPreparedBody(Environment env, Globals globals)
{
Flowable c = null;
c = ExecuteStatement(env, globals);
return c;
}
/// <summary>
/// Order matters here: m28 must be assigned before DispatchStatement runs, because every branch it
/// selects reads m28.
/// </summary>
public Flowable ExecuteStatement(Environment env, Globals globals)
{
// m36 selects ifmethod label 36 or 35, each of which assigns m28 with setVariable;
// forceAllSolutions runs that assignment now instead of leaving it in an unforced stream.
env.lookupVariable(RequestEnvironment.SymbolAtoms.m36).flatmap(new ifinternalfunction(36, 35, this, env, globals)).forceAllSolutions();
return DispatchStatement(env, globals);
}
/// <summary>
/// Chooses a branch by the value bound to z1589: NameAtom, TypeAtom or SizeAtom, each accepted bare
/// or as an m42 form with exactly that one argument.
/// </summary>
public Flowable DispatchStatement(Environment env, Globals globals)
{
// As in EvaluateFirstMatch, only the first value of z1589 is matched.
Sexp exp = env.lookupVariable(RequestEnvironment.SymbolAtoms.z1589).getHead();
Flowable cstream = null;
Frame cframe = PairFrame.nil;
// Checks run in the order Name, Type, Size and the first non-empty stream wins; the matchers add
// no bindings and return the incoming frame unchanged.
if((cstream = InterleaveTailMatch(exp, cframe, env, globals)) != KStream.theEmptyStream) {
env = env.adjoin((Frame)cstream.getHead());
return ExecuteTailBranch(env, globals);
}
else if((cstream = InterleaveRestMatch(exp, cframe, env, globals)) != KStream.theEmptyStream) {
env = env.adjoin((Frame)cstream.getHead());
return ExecuteRestBranch(env, globals);
}
else if((cstream = InterleaveEndMatch(exp, cframe, env, globals)) != KStream.theEmptyStream) {
env = env.adjoin((Frame)cstream.getHead());
return ExecuteFallbackBranch(env, globals);
}
else {
cstream = PairFrame.nil;
env = env.adjoin((Frame)cstream.getHead());
// When z1589 matches none of the three atoms, the result is whatever is bound to z163.
return env.lookupVariable(RequestEnvironment.SymbolAtoms.z163);
};
}
/// <summary>
/// Branch for SizeAtom; it has the same structure as the other two branches, differing only in
/// ContentLengthAtom and the label pair 42/41.
/// </summary>
public Flowable ExecuteFallbackBranch(Environment env, Globals globals)
{
// Applies z1517 to m588 and, through ifmethod, either applies z1119 to m516 (label 42) or yields
// nil (label 41); forceAllSolutions runs this before the return value is built.
env.lookupVariable(RequestEnvironment.SymbolAtoms.z1517).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(42, 41, this, env, globals)).forceAllSolutions();
// Calls m518 with three arguments: z1519 applied to X and to z1521 called with no arguments, m32
// applied to X and ContentLengthAtom, and EmptyStringAtom. Here X is z171 applied to m32(m28,
// FilesAtom) and z173(m588), and X is built separately for each of its two uses.
return env.lookupVariable(RequestEnvironment.SymbolAtoms.m518).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z1519).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).crossCons(RequestEnvironment.RequestAtoms.FilesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z1521).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).crossCons(RequestEnvironment.RequestAtoms.FilesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.ContentLengthAtom.crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.EmptyStringAtom.crossCons(Compound.nil))), null, globals);
}
/// <summary>
/// Merges the bare SizeAtom match with the m42 form by interleave; the m42 check is wrapped in
/// GenericPromise label 2, which call resolves to DeferredEndMatch.
/// </summary>
public Flowable InterleaveEndMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Frame _cframe = cframe;
Flowable _step1 = null;
_step1 = MatchEndMarker(exp, cframe, env, globals);
// The captured state order (exp, frame, env, globals) must match the casts in call label 2.
return _step1.interleave(new GenericPromise(this, 2, new object[] {
exp,
_cframe,
env,
globals}));
}
public Flowable DeferredEndMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable egStream = MatchFunctorPattern(exp, cframe, env, globals);
return egStream;
}
/// <summary>
/// Succeeds, returning the frame unchanged, only when exp itself equals SizeAtom.
/// </summary>
public Flowable MatchEndMarker(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if(!exp.equalp(RequestEnvironment.RequestAtoms.SizeAtom)) return KStream.theEmptyStream;
else return cframe;
}
public Flowable MatchFunctorPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Sexp wfp = null;
// A non-null result is treated as a compound whose cdr is the argument list checked next.
if((wfp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m42)) != null) return MatchSingleEndMarker(((Compound)wfp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchSingleEndMarker(Compound exp, Frame cframe, Environment env, Globals globals)
{
// Example: (m42 SizeAtom) matches, while (m42) and (m42 SizeAtom SizeAtom) fail because the list
// must hold exactly one element.
if(exp != Compound.nil && exp.cdr == Compound.nil && exp.car.equalp(RequestEnvironment.RequestAtoms.SizeAtom)) return cframe;
else return KStream.theEmptyStream;
}
/// <summary>
/// Branch for TypeAtom; it matches ExecuteFallbackBranch except that it passes ContentTypeAtom and
/// uses labels 40/39.
/// </summary>
public Flowable ExecuteRestBranch(Environment env, Globals globals)
{
env.lookupVariable(RequestEnvironment.SymbolAtoms.z1517).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(40, 39, this, env, globals)).forceAllSolutions();
return env.lookupVariable(RequestEnvironment.SymbolAtoms.m518).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z1519).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).crossCons(RequestEnvironment.RequestAtoms.FilesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z1521).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).crossCons(RequestEnvironment.RequestAtoms.FilesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.ContentTypeAtom.crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.EmptyStringAtom.crossCons(Compound.nil))), null, globals);
}
/// <summary>
/// Same scheme as InterleaveEndMatch for TypeAtom; the m42 check is resumed through call label 1.
/// </summary>
public Flowable InterleaveRestMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Frame _cframe = cframe;
Flowable _step1 = null;
_step1 = MatchRestMarker(exp, cframe, env, globals);
return _step1.interleave(new GenericPromise(this, 1, new object[] {
exp,
_cframe,
env,
globals}));
}
public Flowable DeferredRestMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable egStream = MatchRestPattern(exp, cframe, env, globals);
return egStream;
}
/// <summary>
/// Succeeds only when exp itself equals TypeAtom.
/// </summary>
public Flowable MatchRestMarker(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if(!exp.equalp(RequestEnvironment.RequestAtoms.TypeAtom)) return KStream.theEmptyStream;
else return cframe;
}
public Flowable MatchRestPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Sexp wfp = null;
if((wfp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m42)) != null) return MatchSingleRestMarker(((Compound)wfp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Accepts exactly one argument equal to TypeAtom, as in MatchSingleEndMarker.
/// </summary>
public Flowable MatchSingleRestMarker(Compound exp, Frame cframe, Environment env, Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil && exp.car.equalp(RequestEnvironment.RequestAtoms.TypeAtom)) return cframe;
else return KStream.theEmptyStream;
}
/// <summary>
/// Branch for NameAtom; it passes FileNameAtom as the field atom and uses labels 38/37.
/// </summary>
public Flowable ExecuteTailBranch(Environment env, Globals globals)
{
env.lookupVariable(RequestEnvironment.SymbolAtoms.z1517).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(38, 37, this, env, globals)).forceAllSolutions();
return env.lookupVariable(RequestEnvironment.SymbolAtoms.m518).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z1519).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).crossCons(RequestEnvironment.RequestAtoms.FilesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z1521).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z171).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m32).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m28).crossCons(RequestEnvironment.RequestAtoms.FilesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m588).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.FileNameAtom.crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.EmptyStringAtom.crossCons(Compound.nil))), null, globals);
}
/// <summary>
/// Same scheme as InterleaveEndMatch for NameAtom; the m42 check is resumed through call label 0.
/// </summary>
public Flowable InterleaveTailMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Frame _cframe = cframe;
Flowable _step1 = null;
_step1 = MatchTailMarker(exp, cframe, env, globals);
return _step1.interleave(new GenericPromise(this, 0, new object[] {
exp,
_cframe,
env,
globals}));
}
public Flowable DeferredTailMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable egStream = MatchTailPattern(exp, cframe, env, globals);
return egStream;
}
/// <summary>
/// Succeeds only when exp itself equals NameAtom.
/// </summary>
public Flowable MatchTailMarker(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if(!exp.equalp(RequestEnvironment.RequestAtoms.NameAtom)) return KStream.theEmptyStream;
else return cframe;
}
public Flowable MatchTailPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Sexp wfp = null;
if((wfp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m42)) != null) return MatchSingleTailMarker(((Compound)wfp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Accepts exactly one argument equal to NameAtom, as in MatchSingleEndMarker.
/// </summary>
public Flowable MatchSingleTailMarker(Compound exp, Frame cframe, Environment env, Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil && exp.car.equalp(RequestEnvironment.RequestAtoms.NameAtom)) return cframe;
else return KStream.theEmptyStream;
}
/// <summary>
/// Builds a fresh frame rather than extending a caller's frame. Example: (v) binds m28 to v, while
/// () and (v w) give the empty stream.
/// </summary>
public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
{
Frame rv = PairFrame.nil;
if(exp != Compound.nil && exp.cdr == Compound.nil) {
rv = rv.addBinding(new Binding(RequestEnvironment.SymbolAtoms.m28, exp.car));
return rv;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Requires an m24 form before counting its arguments; BindThreeArguments then demands exactly
/// three.
/// </summary>
public Flowable MatchThreeArgumentForm(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Sexp wfp = null;
if((wfp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m24)) != null) return BindThreeArguments(((Compound)wfp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable BindThreeArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{
// Example: arguments (a b c) bind m20=a, m588=b and z1589=c; BindTwoArguments rejects this list,
// so the two forms never overlap.
if(exp.Length() == 3) {
cframe = cframe.addBinding(new Binding(RequestEnvironment.SymbolAtoms.m20, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(RequestEnvironment.SymbolAtoms.m588, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(RequestEnvironment.SymbolAtoms.z1589, exp.car));
exp = exp.cdr;
return cframe;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Also requires an m24 form, and is tried first by EvaluateFirstMatch.
/// </summary>
public Flowable MatchTwoArgumentForm(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Sexp wfp = null;
if((wfp = WfeHelper.wfeFunctorCheckExpression(exp, RequestEnvironment.SymbolAtoms.m24)) != null) return BindTwoArguments(((Compound)wfp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{
// Example: arguments (a b) bind m20=a and z121=b; any other count yields the empty stream.
if(exp.Length() == 2) {
cframe = cframe.addBinding(new Binding(RequestEnvironment.SymbolAtoms.m20, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(RequestEnvironment.SymbolAtoms.z121, exp.car));
exp = exp.cdr;
return cframe;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Resumes deferred work by label. The state array layout is fixed where each promise or internal
/// function is created, and a label not listed returns null.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
Flowable egStream = null;
switch(label) {
case 0:
egStream = DeferredTailMatch((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
break;
case 1:
egStream = DeferredRestMatch((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
break;
case 2:
egStream = DeferredEndMatch((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
break;
case 3:
// arg is one element of the cached list from EvaluateSelectedPattern, and state holds env and
// globals; m28 is rebound from arg before the body runs.
egStream = RunPreparedBody(((Environment)state[0]).adjoin((Frame)BindSingleArgument((Compound)arg, (Environment)state[0], (Globals)state[1]).getHead()), (Globals)state[1]);
break;

};

return egStream;

}
/// <summary>
/// Evaluates the bodies of ifinternalfunction conditionals in the label pairs given at construction
/// (34/33, 36/35, 38/37, 40/39, 42/41); a label not listed returns null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable egStream = null;
switch(label) {
// Labels 41, 39 and 37 yield Compound.nil, while their partners 42, 40 and 38 apply z1119 to m516.
case 41:
egStream = Compound.nil;
break;
case 42:
egStream = env.lookupVariable(RequestEnvironment.SymbolAtoms.z1119).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m516).crossCons(Compound.nil), null, globals);
break;
case 39:
egStream = Compound.nil;
break;
case 40:
egStream = env.lookupVariable(RequestEnvironment.SymbolAtoms.z1119).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m516).crossCons(Compound.nil), null, globals);
break;
case 37:
egStream = Compound.nil;
break;
case 38:
egStream = env.lookupVariable(RequestEnvironment.SymbolAtoms.z1119).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.m516).crossCons(Compound.nil), null, globals);
break;
// Label 35 stores in m28 the result of applying m12 to RequestAtom.
case 35:
Environment thisenv35 = env;
SymbolAtom svar35 = RequestEnvironment.SymbolAtoms.m28;
Flowable funStream35 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m12);
// The argument list (RequestAtom) is cached in CompoundSlotG and shared with label 33.
if(RequestEnvironment.RequestAtoms.CompoundSlotG == null) RequestEnvironment.RequestAtoms.CompoundSlotG = new Compound(RequestEnvironment.RequestAtoms.RequestAtom, Compound.nil);
Compound args35 = RequestEnvironment.RequestAtoms.CompoundSlotG;
egStream = thisenv35.setVariable(svar35, funStream35.apply(args35, null, globals));
break;
// Label 36 stores in m28 the chain m32(m32(m12(HttpContextAtom), CurrentAtom), RequestAtom).
case 36:
Environment thisenv36 = env;
SymbolAtom svar36 = RequestEnvironment.SymbolAtoms.m28;
Flowable funStream36 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m32);
Flowable funStream37 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m32);
Flowable funStream38 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m12);
// CompoundSlotF caches (HttpContextAtom) and is shared with label 34.
if(RequestEnvironment.RequestAtoms.CompoundSlotF == null) RequestEnvironment.RequestAtoms.CompoundSlotF = new Compound(RequestEnvironment.RequestAtoms.HttpContextAtom, Compound.nil);
Compound args38 = RequestEnvironment.RequestAtoms.CompoundSlotF;
egStream = thisenv36.setVariable(svar36, funStream36.apply(funStream37.apply(funStream38.apply(args38, null, globals).crossCons(RequestEnvironment.RequestAtoms.CurrentAtom.crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.RequestAtom.crossCons(Compound.nil)), null, globals));
break;
// Label 33 returns z171 applied to m32(m12(RequestAtom), FilesAtom) and z173(z121).
case 33:
Flowable funStream133 = env.lookupVariable(RequestEnvironment.SymbolAtoms.z171);
Flowable funStream134 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m32);
Flowable funStream135 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m12);
if(RequestEnvironment.RequestAtoms.CompoundSlotG == null) RequestEnvironment.RequestAtoms.CompoundSlotG = new Compound(RequestEnvironment.RequestAtoms.RequestAtom, Compound.nil);
Compound args133 = RequestEnvironment.RequestAtoms.CompoundSlotG;
egStream = funStream133.apply(funStream134.apply(funStream135.apply(args133, null, globals).crossCons(RequestEnvironment.RequestAtoms.FilesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z121).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
break;
// Label 34 is label 33 with m12(RequestAtom) replaced by the HttpContextAtom, CurrentAtom,
// RequestAtom chain used in label 36.
case 34:
Flowable funStream136 = env.lookupVariable(RequestEnvironment.SymbolAtoms.z171);
Flowable funStream137 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m32);
Flowable funStream138 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m32);
Flowable funStream139 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m32);
Flowable funStream140 = env.lookupVariable(RequestEnvironment.SymbolAtoms.m12);
if(RequestEnvironment.RequestAtoms.CompoundSlotF == null) RequestEnvironment.RequestAtoms.CompoundSlotF = new Compound(RequestEnvironment.RequestAtoms.HttpContextAtom, Compound.nil);
Compound args140 = RequestEnvironment.RequestAtoms.CompoundSlotF;
egStream = funStream136.apply(funStream137.apply(funStream138.apply(funStream139.apply(funStream140.apply(args140, null, globals).crossCons(RequestEnvironment.RequestAtoms.CurrentAtom.crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.RequestAtom.crossCons(Compound.nil)), null, globals).crossCons(RequestEnvironment.RequestAtoms.FilesAtom.crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(RequestEnvironment.SymbolAtoms.z173).apply(env.lookupVariable(RequestEnvironment.SymbolAtoms.z121).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
break;

};

return egStream;

}
}}
