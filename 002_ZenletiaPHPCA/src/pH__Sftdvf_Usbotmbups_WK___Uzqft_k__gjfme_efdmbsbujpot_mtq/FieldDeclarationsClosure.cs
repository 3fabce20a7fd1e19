/*
 * Pattern-matches argument lists against fixed shapes and runs the matching body, for five closure
 * entries chosen by an id given at construction. Each matcher builds a Frame of symbol bindings,
 * or returns KStream.theEmptyStream when the shape does not fit. apply adjoins the first frame to
 * the captured environment and runs the body, which reads the bound symbols back through
 * lookupVariable. Bodies are chains of lookupVariable(...).apply calls, each forced with
 * forceAllSolutions so a definition exists before the next step reads it. Lazy alternatives and
 * conditionals resume through ifmethod and call, keyed by integer labels that must match the
 * labels packed when each continuation object is created.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq
{
/// <summary>
/// The class's own state is closureid; the environment is held by the ClosureAtom base. Entry 2
/// (TranslateDeclarations) creates entries 3 and 4 over its own environment, so their bodies see
/// the variables it defined.
/// </summary>
[Serializable]
public class FieldDeclarationsClosure : ClosureAtom
{
/// <summary>
/// Runs a branch body for an ifinternalfunction, which is built with two labels and hands one of
/// them back per tested value. The pairs 151/152, 147/148 and 143/144 return constant Globals.TRUE
/// and Globals.FALSE, turning a tested value into a boolean so tests can be chained by flatmap. A
/// label not listed here falls through and returns null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable result = null;
switch (label)
{
case 155:
result = Compound.nil;
break;
case 156:
// Rebinds m4468 to the result of calling m4334 with these arguments: the no-argument result of
// m4490, followed by the elements of the current m4468. The old value is read before it is
// replaced.
result = env.setVariable(SymbolTable4.m4468, env.lookupVariable(SymbolTable4.m4334).apply(env.lookupVariable(SymbolTable4.m4490).apply((Compound) Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolTable4.m4468).crossAppend((Compound) Compound.nil)), null, globals));
break;
case 153:
result = Globals.FALSE;
break;
case 154:
// Continues the conditional chain of TranslateDeclarations: the value of m4526 is tested, and its
// branch pair (150,149) either runs HeadMatchesPattern or yields FALSE.
result = env.lookupVariable(SymbolTable4.m4526).flatmap(new ifinternalfunction(150, 149, this, env, globals));
break;
case 151:
result = Globals.TRUE;
break;
case 152:
result = Globals.FALSE;
break;
case 149:
result = Globals.FALSE;
break;
case 150:
// The TRUE or FALSE from HeadMatchesPattern is tested again through pair (148,147), whose two
// branches return opposite constants.
result = HeadMatchesPattern(env, globals).flatmap(new ifinternalfunction(148, 147, this, env, globals));
break;
case 147:
result = Globals.TRUE;
break;
case 148:
result = Globals.FALSE;
break;
case 145:
result = env.lookupVariable(SymbolTable4.m4454).apply((Compound) Compound.nil, null, globals);
break;
case 146:
// One loop step of LoopUntilDone; the other branch (145) calls m4454 with no arguments instead.
result = AdvanceIteration(env, globals);
break;
case 143:
result = Globals.TRUE;
break;
case 144:
result = Globals.FALSE;
break;
}
return result;
}
/// <summary>
/// Entry 2's matcher accepts exactly one argument and binds it to z14547; zero arguments, or two or
/// more, give the empty stream.
/// </summary>
public Flowable MatchDeclarationArgs(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;
if ((((object) (exp)) != ((object) (Compound.nil))) && (((object) (exp.cdr)) == ((object) (Compound.nil))))
{
cframe = cframe.addBinding(new Binding(SymbolTable4.z14547, exp.car));
return cframe;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Body of entry 2. It defines m4468, z14469 and m4470 with defaults and lets ApplyPairOverride
/// replace z14469 and m4470. It then passes a new entry-3 closure and m4426 to z14365 to define
/// z14437, and may rebind m4468 through the conditional chain. Finally it builds m4528 from z14391,
/// z14365 applied to an entry-4 closure and z14335 of z14437, and z14401, and returns m4528.
/// </summary>
public Flowable TranslateDeclarations(Environment env, Globals globals)
{
((Sexp) env.defineVariable(SymbolTable4.m4468, env.lookupVariable(SymbolTable4.z14425))).forceAllSolutions();
((Sexp) env.defineVariable(SymbolTable4.z14469, ResourceStrings.z14339)).forceAllSolutions();
((Sexp) env.defineVariable(SymbolTable4.m4470, env.lookupVariable(SymbolTable4.z14471).apply(env.lookupVariable(SymbolTable4.m4472).apply(env.lookupVariable(SymbolTable4.z14473).apply((Compound) Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(SymbolTable4.m4356, env.lookupVariable(SymbolTable4.z14349).apply(env.lookupVariable(SymbolTable4.m4426).crossCons((Compound) Compound.nil), null, globals)).crossCons((Compound) Compound.nil)), null, globals).crossCons((Compound) Compound.nil), null, globals))).forceAllSolutions();
// Must follow the defineVariable calls above, so that the override assigns z14469 and m4470 after
// their defaults already exist in this environment.
ApplyPairOverride(env, globals).forceAllSolutions();
((Sexp) env.defineVariable(SymbolTable4.z14437, env.lookupVariable(SymbolTable4.z14365).apply(new FieldDeclarationsClosure(3, env, globals).crossCons(env.lookupVariable(SymbolTable4.m4426).crossCons((Compound) Compound.nil)), null, globals))).forceAllSolutions();
// Tests z14527, then m4526, then HeadMatchesPattern through chained ifinternalfunction pairs. Only
// the branch reaching label 156 rebinds m4468; label 155 yields nil and leaves it unchanged. This
// is forced before the next line creates entry 4, whose body reads m4468.
env.lookupVariable(SymbolTable4.z14527).flatmap(new ifinternalfunction(152, 151, this, env, globals)).flatmap(new ifinternalfunction(154, 153, this, env, globals)).flatmap(new ifinternalfunction(156, 155, this, env, globals)).forceAllSolutions();
((Sexp) env.defineVariable(SymbolTable4.m4528, env.lookupVariable(SymbolTable4.z14529).apply(env.lookupVariable(SymbolTable4.z14391).crossAppend(env.lookupVariable(SymbolTable4.z14365).apply(new FieldDeclarationsClosure(4, env, globals).crossCons(env.lookupVariable(SymbolTable4.z14335).apply(env.lookupVariable(SymbolTable4.z14437).crossCons((Compound) Compound.nil), null, globals).crossCons((Compound) Compound.nil)), null, globals).crossAppend(env.lookupVariable(SymbolTable4.z14401).crossAppend((Compound) Compound.nil))), null, globals))).forceAllSolutions();
return env.lookupVariable(SymbolTable4.m4528);
}
/// <summary>
/// Entry 4's matcher takes exactly one argument, which must be a SegmentAtom; its elements are then
/// destructured by MatchSegmentElements.
/// </summary>
public Flowable MatchSegmentArgs(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;
if ((((object) (exp)) != ((object) (Compound.nil))) && (((object) (exp.cdr)) == ((object) (Compound.nil)))) return MatchSegmentAtom(exp.car, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if (exp is SegmentAtom) return MatchSegmentElements(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Requires at least two elements: the first is bound to m4542, the second to m4536 and everything
/// after them to m4370 as a segment. Example: elements (a b c d) bind m4542=a, m4536=b and
/// m4370=segment (c d), while elements (a) give the empty stream.
/// </summary>
public Flowable MatchSegmentElements(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (((object) (exp)) != ((object) (Compound.nil)))
{
cframe = cframe.addBinding(new Binding(SymbolTable4.m4542, exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
if (((object) (exp)) != ((object) (Compound.nil)))
{
cframe = cframe.addBinding(new Binding(SymbolTable4.m4536, exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
return BindRestSegment(exp, exp, cframe, env, globals);
}
/// <summary>
/// Wraps the remaining list, from exp to its end (Compound.nil), in a new SegmentAtom under m4370.
/// An empty rest gives an empty segment, so this step cannot fail.
/// </summary>
public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(SymbolTable4.m4370, new SegmentAtom(exp, (Compound) Compound.nil)));
return cframe;
}
/// <summary>
/// Body of entry 4. It defines z14531 by combining m4468, the constant z14535, m4480 applied to
/// m4470 and m4536, and m4370 with m4470, each passed through m4534. It then defines z14537 from
/// m4470 and returns only z14531. m4468 and m4470 come from the TranslateDeclarations call that
/// created this closure; m4536 and m4370 come from the matched frame.
/// </summary>
public Flowable BuildSegmentResult(Environment env, Globals globals)
{
((Sexp) env.defineVariable(SymbolTable4.z14531, env.lookupVariable(SymbolTable4.m4532).apply(env.lookupVariable(SymbolTable4.z14533).apply(env.lookupVariable(SymbolTable4.m4334).apply(env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.m4468).crossCons(((Sexp) SymbolTable4.z14535).crossCons((Compound) Compound.nil)), null, globals).crossCons((Compound) Compound.nil), null, globals).crossCons((Compound) Compound.nil), null, globals).crossAppend(env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.m4480).apply(env.lookupVariable(SymbolTable4.m4470).crossCons(env.lookupVariable(SymbolTable4.m4536).crossCons((Compound) Compound.nil)), null, globals).crossCons((Compound) Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.m4370).crossCons(env.lookupVariable(SymbolTable4.m4470).crossCons((Compound) Compound.nil)), null, globals).crossAppend((Compound) Compound.nil))), null, globals))).forceAllSolutions();
((Sexp) env.defineVariable(SymbolTable4.z14537, MUtils.the_sexecuting(SymbolTable4.m4538, env.lookupVariable(SymbolTable4.m4470)).apply((Compound) Compound.nil, null, globals))).forceAllSolutions();
return env.lookupVariable(SymbolTable4.z14531);
}
/// <summary>
/// Tests whether the head of m4468's value is a SegmentAtom containing at least one element of the
/// four zero-argument functor forms. The bindings are discarded; only Globals.TRUE or Globals.FALSE
/// is returned.
/// </summary>
public Flowable HeadMatchesPattern(Environment env, Globals globals)
{
Sexp head = env.lookupVariable(SymbolTable4.m4468).getHead();
Flowable cframe = null;
Frame env1 = PairFrame.nil;
// Only emptiness is checked; later matches stay behind lazy promises and are never forced here.
if ((((object) (cframe = MatchHeadSegmentAtom(head, env1, env, globals))) != ((object) (KStream.theEmptyStream)))) return Globals.TRUE;
else 
{
cframe = PairFrame.nil;
return Globals.FALSE;
}
}
/// <summary>
/// A head that is not a SegmentAtom, such as a symbol or nil, fails the match at once.
/// </summary>
public Flowable MatchHeadSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if (exp is SegmentAtom) return MatchHeadSegment(((SegmentAtom) exp).segmentValue(), cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchHeadSegment(Compound exp, Frame cframe, Environment env, Globals globals)
{
return ScanSegment(exp, exp, cframe, env, globals);
}
/// <summary>
/// Walks the segment from position exp, trying each element through MatchSegmentElement, while iseg
/// stays at the segment start. On the first matching element it returns that element's frames,
/// interleaved with a promise (label 6) that resumes the scan one element later, so all matching
/// positions are produced lazily. Example: in (a F b), where only F matches, the frames bind z14523
/// to segment (a) and z14513 to segment (b).
/// </summary>
public Flowable ScanSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
Frame env2 = cframe;
Flowable result = null;
// One SegmentAtom is bound once, and setEnd moves its end as the scan advances. So z14523 in the
// frame always covers the elements from iseg up to, but not including, the element being tried.
SegmentAtom e = new SegmentAtom(iseg, exp);
cframe = cframe.addBinding(new Binding(SymbolTable4.z14523, e));
while (((object) (exp)) != ((object) (Compound.nil)))
{
if ((((object) (result = MatchSegmentElement(exp, cframe, env, globals))) != ((object) (KStream.theEmptyStream))))
{
// The promise keeps env2, the frame from before z14523 was added, so the resumed scan binds a
// fresh segment rather than stacking a second binding.
return result.interleave(new GenericPromise(this, 6, new object[] { exp, iseg, env2, env, globals }));
}
exp = exp.cdr;
e.setEnd(exp);
}
// Here exp is Compound.nil, so this returns the empty stream; an empty segment therefore has no
// matches.
return MatchSegmentElement(exp, cframe, env, globals);
}
/// <summary>
/// Matches one element against the four functor alternatives, then, for each frame produced, binds
/// the elements after it via label 5 (BindTail).
/// </summary>
public Flowable MatchSegmentElement(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (((object) (exp)) != ((object) (Compound.nil))) return MatchAlternativeFunctors(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 5, new object[] { exp.cdr, env, globals }));
else return KStream.theEmptyStream;
}
public Flowable BindTail(Compound exp, Frame cframe, Environment env, Globals globals)
{
return BindTailSegment(exp, exp, cframe, env, globals);
}
/// <summary>
/// Binds z14513 to the rest of the list after the matched element, as a segment ending at
/// Compound.nil.
/// </summary>
public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(SymbolTable4.z14513, new SegmentAtom(exp, (Compound) Compound.nil)));
return cframe;
}
/// <summary>
/// Tries the functors m4490, z14499, m4502 and z14505 in turn. The first is evaluated now; the
/// others are chained lazily through promise labels 4, 3 and 2, each interleaved with the next, so
/// later alternatives run only when the stream is consumed.
/// </summary>
public Flowable MatchAlternativeFunctors(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Frame env3 = cframe;
Flowable result = null;
result = MatchFirstFunctorExpression(exp, cframe, env, globals);
return result.interleave(new GenericPromise(this, 4, new object[] { exp, env3, env, globals }));
}
public Flowable MatchFourthFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
return MatchFourthFunctorExpression(exp, cframe, env, globals);
}
public Flowable MatchThirdFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
return MatchThirdFunctorExpression(exp, cframe, env, globals);
}
public Flowable MatchSecondFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
return MatchSecondFunctorExpression(exp, cframe, env, globals);
}
/// <summary>
/// Each of the four functor matchers accepts only the bare form with no arguments.
/// WfeHelper.wfeFunctorCheckExpression returns null when the functor differs, and a non-nil cdr
/// fails in the matching Args method. Matching adds no bindings; the incoming frame is returned
/// unchanged.
/// </summary>
public Flowable MatchFourthFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((((object) (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.z14505))) != null)) return MatchFourthFunctorArgs(((Compound) exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchFourthFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (((object) (exp)) == ((object) (Compound.nil))) return cframe;
else return KStream.theEmptyStream;
}
public Flowable MatchThirdFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((((object) (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4502))) != null)) return MatchThirdFunctorArgs(((Compound) exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchThirdFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (((object) (exp)) == ((object) (Compound.nil))) return cframe;
else return KStream.theEmptyStream;
}
public Flowable MatchSecondFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((((object) (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.z14499))) != null)) return MatchSecondFunctorArgs(((Compound) exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchSecondFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (((object) (exp)) == ((object) (Compound.nil))) return cframe;
else return KStream.theEmptyStream;
}
public Flowable MatchFirstFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((((object) (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4490))) != null)) return MatchFirstFunctorArgs(((Compound) exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchFirstFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (((object) (exp)) == ((object) (Compound.nil))) return cframe;
else return KStream.theEmptyStream;
}
/// <summary>
/// Entry 3's matcher takes exactly one argument, which must be a z14359 form with at least two
/// elements after the functor.
/// </summary>
public Flowable MatchCallArgs(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;
if ((((object) (exp)) != ((object) (Compound.nil))) && (((object) (exp.cdr)) == ((object) (Compound.nil)))) return MatchCallExpression(exp.car, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchCallExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((((object) (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.z14359))) != null)) return MatchCallElements(((Compound) exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Binds the first element to m4356, the second to m4484, and the rest, possibly empty, to z14355.
/// Example: elements (f x y z) bind m4356=f, m4484=x and z14355=segment (y z).
/// </summary>
public Flowable MatchCallElements(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (((object) (exp)) != ((object) (Compound.nil)))
{
cframe = cframe.addBinding(new Binding(SymbolTable4.m4356, exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
if (((object) (exp)) != ((object) (Compound.nil)))
{
cframe = cframe.addBinding(new Binding(SymbolTable4.m4484, exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
return BindCallRest(exp, exp, cframe, env, globals);
}
public Flowable BindCallRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(SymbolTable4.z14355, new SegmentAtom(exp, (Compound) Compound.nil)));
return cframe;
}
/// <summary>
/// Rebuilds the z14359 form. m4356 stays first; the second element becomes z14483 applied to m4484
/// and z14469; the elements of z14355 follow unchanged. z14469 is the value set by the
/// TranslateDeclarations call that created entry 3, after any ApplyPairOverride.
/// </summary>
public Flowable BuildCall(Environment env, Globals globals)
{
return env.lookupVariable(SymbolTable4.z14359).apply(env.lookupVariable(SymbolTable4.m4356).crossCons(env.lookupVariable(SymbolTable4.z14483).apply(env.lookupVariable(SymbolTable4.m4484).crossCons(env.lookupVariable(SymbolTable4.z14469).crossCons((Compound) Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolTable4.z14355).crossAppend((Compound) Compound.nil))), null, globals);
}
/// <summary>
/// If the head of z14389's value is an m4480 form with exactly two arguments, their values are
/// written into m4470 and z14469. Otherwise it returns nil, and the defaults from
/// TranslateDeclarations stay.
/// </summary>
public Flowable ApplyPairOverride(Environment env, Globals globals)
{
Sexp head = env.lookupVariable(SymbolTable4.z14389).getHead();
Flowable cframe = null;
Frame env4 = PairFrame.nil;
if ((((object) (cframe = MatchPairExpression(head, env4, env, globals))) != ((object) (KStream.theEmptyStream))))
{
// Adjoining the matched frame lets SetPairValues read m4476 and z14477 through lookupVariable.
env = env.adjoin((Frame) cframe.getHead());
return SetPairValues(env, globals);
}
else 
{
cframe = PairFrame.nil;
return Compound.nil;
}
}
/// <summary>
/// The arguments cross over: z14469 takes the second argument and m4470 the first. Example: an
/// m4480 form with arguments (p q) sets m4470 to p and z14469 to q.
/// </summary>
public Flowable SetPairValues(Environment env, Globals globals)
{
env.setVariable(SymbolTable4.z14469, env.lookupVariable(SymbolTable4.z14477)).forceAllSolutions();
return env.setVariable(SymbolTable4.m4470, env.lookupVariable(SymbolTable4.m4476));
}
public Flowable MatchPairExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((((object) (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable4.m4480))) != null)) return MatchPairArgs(((Compound) exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchPairArgs(Compound exp, Frame cframe, Environment env, Globals globals)
{
// The length must be exactly two; one or three arguments give the empty stream.
if (exp.Length() == 2)
{
cframe = cframe.addBinding(new Binding(SymbolTable4.m4476, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(SymbolTable4.z14477, exp.car));
exp = exp.cdr;
return cframe;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Entry 1's body runs only when apply receives no arguments; it calls m4464 with m4426 as its
/// single argument.
/// </summary>
public Flowable BuildNoArgResult(Environment env, Globals globals)
{
return env.lookupVariable(SymbolTable4.m4464).apply(env.lookupVariable(SymbolTable4.m4426).crossCons((Compound) Compound.nil), null, globals);
}
/// <summary>
/// Entry 0's matcher takes exactly one argument, which must satisfy AMHelper.isType with z14461; it
/// is bound to m4456.
/// </summary>
public Flowable MatchTypedArg(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;
if ((((object) (exp)) != ((object) (Compound.nil))) && (((object) (exp.cdr)) == ((object) (Compound.nil))))
{
if (AMHelper.isType(SymbolTable4.z14461, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(SymbolTable4.m4456, exp.car));
else return KStream.theEmptyStream;
return cframe;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Body of entry 0: initializes m4418 from z14443, runs the loop, and returns whatever m4418 holds
/// once the loop has ended.
/// </summary>
public Flowable ProcessTypedArg(Environment env, Globals globals)
{
env.setVariable(SymbolTable4.m4418, env.lookupVariable(SymbolTable4.z14443).apply((Compound) Compound.nil, null, globals)).forceAllSolutions();
InitializeIteration(env, globals).forceAllSolutions();
return env.lookupVariable(SymbolTable4.m4418);
}
/// <summary>
/// Defines the loop variables z14347 (z14445 called with no arguments) and m4446 (from m4388) in a
/// fresh child environment, so the loop and AdvanceIteration can read them.
/// </summary>
public Flowable InitializeIteration(Environment env, Globals globals)
{
env = new Environment(env);
((Sexp) env.defineVariable(SymbolTable4.z14347, env.lookupVariable(SymbolTable4.z14445).apply((Compound) Compound.nil, null, globals))).forceAllSolutions();
((Sexp) env.defineVariable(SymbolTable4.m4446, env.lookupVariable(SymbolTable4.m4388))).forceAllSolutions();
return RunIteration(env, globals);
}
/// <summary>
/// Runs the loop in a further child environment and forces it; the loop's own value is dropped and
/// nil is returned.
/// </summary>
public Flowable RunIteration(Environment env, Globals globals)
{
env = new Environment(env);
IterateGuarded(env, globals).forceAllSolutions();
return Compound.nil;
}
/// <summary>
/// Only a thrown type equal to the quoted symbol m4452 is caught, and its contents become the
/// result; any other type is rethrown unchanged.
/// </summary>
public Flowable HandleThrown(UserThrownKablokException c, Environment env, Globals globals)
{
if ((((object) (MatchThrownType(c.type, PairFrame.nil, env, globals))) == ((object) (KStream.theEmptyStream)))) throw c;
return c.getContents();
}
/// <summary>
/// Keeps the exception guard in force while a multi-solution result is consumed. The head is
/// returned now, and the tail is forced later through label 0 under the same catch. Empty and
/// single-element streams are returned as they are.
/// </summary>
public Flowable CollectResults(Flowable result, Environment env, Globals globals)
{
if ((((object) (result)) == ((object) (KStream.theEmptyStream))) || (result.isSingletonStream())) return result;
else {
Sexp head = result.getHead();
return head.interleave(new GenericPromise(this, 0, new object[] { result, env, globals }));
}
}
/// <summary>
/// The try covers only LoopUntilDone. A non-null value from HandleThrown means the loop ended by a
/// caught throw; CollectResults runs only when no throw happened.
/// </summary>
public Flowable IterateGuarded(Environment env, Globals globals)
{
Flowable result = null;
Flowable exceptopn = null;
try {
result = LoopUntilDone(env, globals);
}
catch (UserThrownKablokException type)
{
exceptopn = HandleThrown(type, env, globals);
}
if (exceptopn == null) exceptopn = CollectResults(result, env, globals);
return exceptopn;
}
public Flowable MatchThrownType(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable handle = null;
if (!(exp.equalp(new QuotedAtom(SymbolTable4.m4452)))) return KStream.theEmptyStream;
else {
handle = cframe;
return handle;
}
}
/// <summary>
/// looping is never set to false, so the loop ends only when an exception escapes the body. Each
/// pass tests z14457 applied to m4446, and pair 144/143 maps that result to a boolean. That boolean
/// then picks AdvanceIteration (label 146) or a call to m4454 (label 145).
/// </summary>
public Flowable LoopUntilDone(Environment env, Globals globals)
{
bool looping = true;
while (looping) env.lookupVariable(SymbolTable4.z14457).apply(env.lookupVariable(SymbolTable4.m4446).crossCons((Compound) Compound.nil), null, globals).flatmap(new ifinternalfunction(144, 143, this, env, globals)).flatmap(new ifinternalfunction(146, 145, this, env, globals)).forceAllSolutions();
return Globals.TRUE;
}
/// <summary>
/// Steps the loop: z14347 becomes z14349 applied to m4446, m4446 becomes m4350 applied to itself,
/// and m4418 is set from z14347 and m4456. z14347 must be computed from m4446 before m4446 is
/// advanced.
/// </summary>
public Flowable AdvanceIteration(Environment env, Globals globals)
{
env = new Environment(env);
env.setVariable(SymbolTable4.z14347, env.lookupVariable(SymbolTable4.z14349).apply(env.lookupVariable(SymbolTable4.m4446).crossCons((Compound) Compound.nil), null, globals)).forceAllSolutions();
env.setVariable(SymbolTable4.m4446, env.lookupVariable(SymbolTable4.m4350).apply(env.lookupVariable(SymbolTable4.m4446).crossCons((Compound) Compound.nil), null, globals)).forceAllSolutions();
return env.setVariable(SymbolTable4.m4418, MUtils.the_sexecuting(SymbolTable4.z14441, env.lookupVariable(SymbolTable4.z14347)).apply(env.lookupVariable(SymbolTable4.m4456).crossCons((Compound) Compound.nil), null, globals));
}
/// <summary>
/// Continuation dispatcher for GenericPromise and GenericInternalFunction. The layout of the state
/// array differs per label and must match the array packed where that label is created. arg is the
/// frame or stream element handed in by flatmap.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
Flowable result = null;
switch (label)
{
// Forces the next tail of a multi-solution stream under the same exception guard as
// IterateGuarded, then recurses through CollectResults.
case 0:
Flowable env5 = null;
Flowable e = null;
try {
env5 = ((Flowable) state[0]).tail();
}
catch (UserThrownKablokException d)
{
e = HandleThrown(d, (Environment) state[1], (Globals) state[2]);
}
if (e == null) e = CollectResults(env5, (Environment) state[1], (Globals) state[2]);
result = e;
break;
// Labels 1 and 7 run the entry-3 and entry-4 bodies once per matched frame when apply is asked for
// all solutions. The adjoined environment is stored in the static InternalFunction.addjoinresult
// before use.
case 1:
InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
result = BuildCall(InternalFunction.addjoinresult, (Globals) state[0]);
break;
case 2:
result = MatchFourthFunctor((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
break;
// Labels 4, 3 and 2 form the chain of lazy functor alternatives: each runs one matcher and
// interleaves it with a promise for the next, ending at the fourth.
case 3:
result = MatchThirdFunctor((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]).interleave(new GenericPromise(this, 2, new object[] { state[0], state[1], state[2], state[3] }));
break;
case 4:
result = MatchSecondFunctor((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]).interleave(new GenericPromise(this, 3, new object[] { state[0], state[1], state[2], state[3] }));
break;
case 5:
result = BindTail((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
break;
// Resumes ScanSegment one element past the match just found, with the frame saved before z14523
// was bound.
case 6:
result = ScanSegment(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
break;
case 7:
InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
result = BuildSegmentResult(InternalFunction.addjoinresult, (Globals) state[0]);
break;
}
return result;
}
/// <summary>
/// Selects which of the five entries apply runs; it is set once by the constructor.
/// </summary>
private int closureid = 0;
public FieldDeclarationsClosure(int cid, Environment env, Globals globals) : base(env)
{
closureid = cid;
}
/// <summary>
/// exp also serves as a mode flag. When exp is SymbolTable4.m4364, entries 3 and 4 yield a result
/// for every matched frame, and a failed match yields the empty stream. Otherwise only the first
/// frame is used, and a failed match returns exp if it is a SymbolAtom, or throws
/// OutOfTheLanguageException.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable handleT0 = null;
Flowable handle = null;
switch (closureid)
{
case 4:
handle = MatchSegmentArgs(args, env, globals);
// The else below belongs to the inner if, so it runs only after a successful match when exp equals
// m4364.
if ((((object) (handle)) != ((object) (KStream.theEmptyStream)))) if ((((object) (exp)) != ((object) (SymbolTable4.m4364)))) handleT0 = BuildSegmentResult(env.adjoin((Frame) handle.getHead()), globals);
else handleT0 = handle.flatmap(new GenericInternalFunction(this, 7, new object[] { globals }));
break;
case 3:
handle = MatchCallArgs(args, env, globals);
if ((((object) (handle)) != ((object) (KStream.theEmptyStream)))) if ((((object) (exp)) != ((object) (SymbolTable4.m4364)))) handleT0 = BuildCall(env.adjoin((Frame) handle.getHead()), globals);
else handleT0 = handle.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
break;
case 2:
handle = MatchDeclarationArgs(args, env, globals);
if ((((object) (handle)) != ((object) (KStream.theEmptyStream)))) handleT0 = TranslateDeclarations(env.adjoin((Frame) handle.getHead()), globals);
break;
case 1:
// Entry 1 accepts only an empty argument list and uses PairFrame.nil as its frame.
if ((((object) (args)) == ((object) (Compound.nil)))) {
handle = PairFrame.nil;
handleT0 = BuildNoArgResult(env.adjoin((Frame) handle.getHead()), globals);
}
else handle = KStream.theEmptyStream;
break;
case 0:
handle = MatchTypedArg(args, env, globals);
if ((((object) (handle)) != ((object) (KStream.theEmptyStream)))) handleT0 = ProcessTypedArg(env.adjoin((Frame) handle.getHead()), globals);
break;
}
// Entries 0, 1 and 2 ignore the m4364 mode when matching succeeds; this fallback applies to every
// entry whose match failed.
if ((((object) (handle)) == ((object) (KStream.theEmptyStream)))) if ((((object) (exp)) == ((object) (SymbolTable4.m4364)))) handleT0 = KStream.theEmptyStream;
else if (exp is SymbolAtom) handleT0 = exp;
else throw new OutOfTheLanguageException(exp);
return handleT0;
}
}
}
