/*
 * Two closure classes each run one of several numbered cases, picked by the id given at
 * construction. apply matches the argument list against that case's pattern, which gives a Frame
 * or the empty stream. On a match it adjoins the frame's head onto the captured environment and
 * evaluates the case body there. Some ScopeClosure bodies build new ScopeClosure instances over
 * their own environment, and ScopeClosure case 4 resumes through call with numbered labels.
 * FrameClosure cases share state only through environment variables: case 2 writes what case 1
 * reads, and case 0 writes what case 3 reads.
 */
namespace PHPTyper.Closures2
{
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.constants;
using Zenletia.Kablok.Runtime.parser.sexpressions.constants.numbers;
using Zenletia.Kablok.Runtime.utils;

using System;

using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

/// <summary>
/// The five cases chosen by closureid differ in both argument pattern and body; cases 0 and 1
/// create instances with ids 1, 2 and 3 over the environment their bodies see.
/// </summary>
[Serializable]
public class ScopeClosure: ClosureAtom
{

/// <summary>
/// Pattern variables only become visible to lookupVariable in a body because the matched frame's
/// head is adjoined onto env before that body runs.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable _result_ = null;;
Flowable _aux_ = null;;
object[] _aux_state_;

switch (closureid)
{
case 3:
{
_aux_ = MatchCase3(args, env, globals);
if (_aux_ != KStream.theEmptyStream) {
 _result_ = EvalCase3((env).adjoin((Frame)_aux_.getHead()), globals);
}
}
break;
case 2:
{
_aux_ = MatchCase2(args, env, globals);
if (_aux_ != KStream.theEmptyStream) {
 _result_ = EvalCase2((env).adjoin((Frame)_aux_.getHead()), globals);
}
}
break;
case 1:
{
_aux_ = MatchCase1(args, env, globals);
if (_aux_ != KStream.theEmptyStream) {
 // When exp is TyperSymbols.z11821, the body runs once per frame in the match stream through
 // flatmap with call label 0; otherwise only the head frame is used.
 if (((object)exp) != TyperSymbols.z11821) {
_result_ = EvalCase1((env).adjoin((Frame)_aux_.getHead()), globals);
 }
 else {
_result_ = _aux_.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 0, _aux_state_ = new object[]{globals}));
 }
}
}
break;
case 4:
{
_aux_ = MatchCase4(args, env, globals);
if (_aux_ != KStream.theEmptyStream) {
 if (((object)exp) != TyperSymbols.z11821) {
_result_ = EvalCase4((env).adjoin((Frame)_aux_.getHead()), globals);
 }
 else {
// Label 2 routes each frame back to EvalCase4 through call.
_result_ = _aux_.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 2, _aux_state_ = new object[]{globals}));
 }
}
}
break;
case 0:
{
// Case 0 takes no arguments: only Compound.nil matches, and the empty PairFrame is adjoined.
if (((object)args) == Compound.nil) {
 _aux_ = PairFrame.nil;
_result_ = EvalCase0((env).adjoin((Frame)_aux_.getHead()), globals);
}
else {
 _aux_ = KStream.theEmptyStream;
}
}
break;
}
// On failure, exp equal to TyperSymbols.z11821 gives the empty stream, a SymbolAtom exp is
// returned unchanged, and any other exp throws OutOfTheLanguageException; e.g. case 3 given two
// arguments with a symbol exp returns that symbol.
if (((object)_aux_) == KStream.theEmptyStream) {
 if (((object)exp) == TyperSymbols.z11821) {
_result_ = KStream.theEmptyStream;
 }
 else {
 if (exp is SymbolAtom) {
_result_ = exp;
 }
 else {
throw new OutOfTheLanguageException(exp);
 }}
}
return _result_;
}

/// <summary>
/// The state array holds values packed when the GenericInternalFunction was made: labels 0 and 2
/// pack {globals}, label 1 packs {exp, env, globals}, so the indices read here must stay in step
/// with those arrays.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
Flowable _result_ = null;;
switch (label)
{
case 0:
// The adjoined environment passes through the static InternalFunction.addjoinresult field, which
// all instances share.
InternalFunction.addjoinresult = (env).adjoin((Frame)arg.getHead());
_result_ = EvalCase1(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 1:
// Here arg is the frame from MatchFunctor itself, cast to Frame, not its head.
_result_ = BindWholeExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 2:
InternalFunction.addjoinresult = (env).adjoin((Frame)arg.getHead());
_result_ = EvalCase4(InternalFunction.addjoinresult, (Globals)state[0]);
break;
}
return _result_;
}

public ScopeClosure(int cid, Environment env, Globals globals)
: base(env)
{
// The Globals argument is not kept; only the captured env and the case id persist.
closureid = cid;
}
private int closureid = 0;

/// <summary>
/// Case 4 accepts a one-element list whose single element must also pass the functor check in
/// MatchFunctor.
/// </summary>
public Flowable MatchCase4(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;;
if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
return MatchCase4Argument(exp.car, cframe, env, globals);
}
return KStream.theEmptyStream;
}

public Flowable MatchCase4Argument(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable _tmp_;;
_tmp_ = MatchFunctor(exp, cframe, env, globals);
Flowable _x_30623 = _tmp_;;
ScopeClosure _x_30624= this;;
int _x_30625 = 1;;
// Each frame from MatchFunctor is extended, through call label 1, with TyperSymbols.m1812 bound to
// the whole argument, so the body sees both operands and the complete expression.
return _x_30623.flatmap(new GenericInternalFunction((DelayedCallInterface)_x_30624, _x_30625, new object[]{exp,env,globals}));
}

public Flowable BindWholeExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(TyperSymbols.m1812, exp));
return cframe;
}

public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
// The expression is checked against TyperSymbols.z11661; on success the remainder after its first
// element goes on to BindFunctorArguments.
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.z11661)) != null) {
return BindFunctorArguments(((Compound)exp).cdr, cframe, env, globals);
}
return KStream.theEmptyStream;
}

public Flowable BindFunctorArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{
// Exactly two operands are accepted: for remaining list (a b), m1768 binds a and m1832 binds b;
// any other length fails.
if (exp.Length() == 2) {
cframe = cframe.addBinding(new Binding(TyperSymbols.m1768, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(TyperSymbols.m1832, exp.car));
exp = exp.cdr;
return cframe;
}
return KStream.theEmptyStream;
}

public Flowable EvalCase4(Environment env, Globals globals)
{
return (env.lookupVariable(TyperSymbols.z11829)).apply(((env.lookupVariable(TyperSymbols.m1812)).crossCons(Compound.nil)), null, globals);
}

public Flowable EvalCase0(Environment env, Globals globals)
{
((env.defineVariable(TyperSymbols.m1804, (new ScopeClosure(1, env, globals))))).forceAllSolutions();
// m1668 receives three items: constant m1822, the result of m1804 applied to the elements returned
// by z11787 (spliced by crossAppend), and constant z11823.
return (env.lookupVariable(TyperSymbols.m1668)).apply(((TyperConstants.m1822).crossCons((env.lookupVariable(TyperSymbols.m1804)).apply(((env.lookupVariable(TyperSymbols.z11787)).apply(Compound.nil, null, globals)).crossAppend(Compound.nil), null, globals).crossCons((TyperConstants.z11823).crossCons(Compound.nil)))), null, globals);
}

public Flowable MatchCase1(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;;
return BindSegment(exp, exp, cframe, env, globals);
}

public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
// The segment holds the entire argument list, so case 1 matches any number of arguments, including
// none.
return cframe = cframe.addBinding(new Binding(TyperSymbols.z11683, new SegmentAtom(exp, Compound.nil)));
}

public Flowable EvalCase1(Environment env, Globals globals)
{
// The case-2 and case-3 closures capture this environment with z11683 bound; after them come
// constant z11817 and the segment's elements, spliced in.
return (env.lookupVariable(TyperSymbols.m1806)).apply(((new ScopeClosure(2, env, globals)).crossCons((new ScopeClosure(3, env, globals)).crossCons((TyperConstants.z11817).crossCons((env.lookupVariable(TyperSymbols.z11683)).crossAppend(Compound.nil))))), null, globals);
}

public Flowable MatchCase3(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;;
// Only a one-element list matches; its element binds to z11575.
if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
 cframe = cframe.addBinding(new Binding(TyperSymbols.z11575, exp.car));
return cframe;
}
return KStream.theEmptyStream;
}

public Flowable EvalCase3(Environment env, Globals globals)
{
((env.defineVariable(TyperSymbols.m1812, (env.lookupVariable(TyperSymbols.z11661)).apply(((env.lookupVariable(TyperSymbols.z11813)).apply((env.lookupVariable(TyperSymbols.z11575)).crossCons(Compound.nil), null, globals).crossCons((env.lookupVariable(TyperSymbols.m1814)).apply((env.lookupVariable(TyperSymbols.z11575)).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))), null, globals)))).forceAllSolutions();
return (MUtils.the_sexecuting(TyperSymbols.m1666, (env.lookupVariable(TyperSymbols.m1812)))).apply(Compound.nil, null, globals);
}

public Flowable MatchCase2(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;;
// Two arguments, bound in order to z11575 and z11761.
if (exp.Length() == 2) {
 cframe = cframe.addBinding(new Binding(TyperSymbols.z11575, exp.car));
exp = exp.cdr;
 cframe = cframe.addBinding(new Binding(TyperSymbols.z11761, exp.car));
exp = exp.cdr;
return cframe;
}
return KStream.theEmptyStream;
}

public Flowable EvalCase2(Environment env, Globals globals)
{
// m1668 receives z11575's value, constant m1808, then z11761's value.
return (env.lookupVariable(TyperSymbols.m1668)).apply(((env.lookupVariable(TyperSymbols.z11575)).crossCons(((TyperConstants.m1808).crossCons((env.lookupVariable(TyperSymbols.z11761)).crossCons(Compound.nil))))), null, globals);
}
}
/// <summary>
/// Cases 0, 1 and 3 take no arguments and case 2 takes exactly one; results come from environment
/// variables rather than match frames.
/// </summary>
[Serializable]
public class FrameClosure: ClosureAtom
{

public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable _result_ = null;;
Flowable _aux_ = null;;
switch (closureid)
{
case 3:
{
if (((object)args) == Compound.nil) {
 _aux_ = PairFrame.nil;
_result_ = EvalCase3((env).adjoin((Frame)_aux_.getHead()), globals);
}
else {
 _aux_ = KStream.theEmptyStream;
}
}
break;
case 2:
{
_aux_ = MatchCase2(args, env, globals);
if (_aux_ != KStream.theEmptyStream) {
_result_ = EvalCase2((env).adjoin((Frame)_aux_.getHead()), globals);
}
}
break;
case 1:
{
if (((object)args) == Compound.nil) {
 _aux_ = PairFrame.nil;
_result_ = EvalCase1((env).adjoin((Frame)_aux_.getHead()), globals);
}
else {
 _aux_ = KStream.theEmptyStream;
}
}
break;
case 0:
{
if (((object)args) == Compound.nil) {
 _aux_ = PairFrame.nil;
_result_ = EvalCase0((env).adjoin((Frame)_aux_.getHead()), globals);
}
else {
 _aux_ = KStream.theEmptyStream;
}
}
break;
}
// Failure follows the same three rules as ScopeClosure.apply.
if (((object)_aux_) == KStream.theEmptyStream) {
 if (((object)exp) == TyperSymbols.z11821) {
_result_ = KStream.theEmptyStream;
 }
 else {
 if (exp is SymbolAtom) {
_result_ = exp;
 }
 else {
throw new OutOfTheLanguageException(exp);
 }}
}
return _result_;
}

public FrameClosure(int cid, Environment env, Globals globals)
: base(env)
{
closureid = cid;
}
private int closureid = 0;

public Flowable EvalCase3(Environment env, Globals globals)
{
// Reads m1764, which case 0 assigns, so its result depends on case 0 having run first.
return (env.lookupVariable(TyperSymbols.z11801)).apply(((env.lookupVariable(TyperSymbols.m1764)).crossCons(Compound.nil)), null, globals);
}

public Flowable MatchCase2(Compound exp, Environment env, Globals globals)
{
Frame cframe = PairFrame.nil;;
// The single argument binds to m1794.
if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
 cframe = cframe.addBinding(new Binding(TyperSymbols.m1794, exp.car));
return cframe;
}
return KStream.theEmptyStream;
}

/// <summary>
/// Steps run in order: m1756 is set from z11793 applied to m1794's elements, then m1784 is called
/// with no arguments, each forced before the next, and z11639's current value is returned.
/// </summary>
public Flowable EvalCase2(Environment env, Globals globals)
{
((env.setVariable(TyperSymbols.m1756, (env.lookupVariable(TyperSymbols.z11793)).apply((env.lookupVariable(TyperSymbols.m1794)).crossAppend(Compound.nil), null, globals)))).forceAllSolutions();
((env.lookupVariable(TyperSymbols.m1784)).apply(Compound.nil, null, globals)).forceAllSolutions();
return (env.lookupVariable(TyperSymbols.z11639));
}

public Flowable EvalCase1(Environment env, Globals globals)
{
// Passes m1756, which case 2 assigns, to z11789.
return (env.lookupVariable(TyperSymbols.z11789)).apply(((env.lookupVariable(TyperSymbols.m1756)).crossCons(Compound.nil)), null, globals);
}

public Flowable EvalCase0(Environment env, Globals globals)
{
// Stores z11765 applied to m1756's value into m1764, the variable case 3 reads.
return env.setVariable(TyperSymbols.m1764, (env.lookupVariable(TyperSymbols.z11765)).apply(((env.lookupVariable(TyperSymbols.m1756)).crossCons(Compound.nil)), null, globals));
}
}
}
