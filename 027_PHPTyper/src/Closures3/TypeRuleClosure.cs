/*
 * Runs four pattern-directed rules for a closure value, chosen by the closureid given to the
 * constructor. apply first matches the argument list against a nested pattern by building frames
 * of bindings, then evaluates a body in the closure environment joined with the first matching
 * frame. Matching steps that need more than one solution are chained with flatmap and interleave;
 * the runtime later resumes them through call and ifmethod, using the integer labels stored in
 * GenericInternalFunction, GenericPromise and ifinternalfunction. The rule bodies look up and set
 * variables such as Res, SymbolV and OtherType in that joined environment, so the order of their
 * steps matters.
 */
namespace PHPTyper.Closures3 {
/// <summary>
/// The class is a ClosureAtom. Its cid picks which rule apply runs, and its two labelled entry
/// points, ifmethod and call, let deferred steps re-enter this same instance with the state
/// captured when they were scheduled.
/// </summary>
[System.Serializable]
public class TypeRuleClosure:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
/// <summary>
/// Runs the branch arms scheduled through ifinternalfunction. Each pair of labels belongs to one
/// conditional and gives that conditional's two outcomes. Which label of a pair is the true branch
/// is decided by ifinternalfunction, not here. Labels with no case leave result null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;

// Pairs 207/208, 205/206, 203/204 and 201/202 serve DefineTypeVariable. Pair 199/200 serves
// EvaluateTypeEnvironment, and pairs 197/198 and 195/196 serve ReduceConditionTrue. Pairs 195/196
// and 201/202 return the same two lookups.
switch(label) {
case 207:
result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
break;
case 208:
result = EvaluateTypeBody(env, globals);
break;
case 205:
result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
break;
case 206:
// This arm overwrites Res in place with the result of Parent's BoundTo applied to SymbolV. The
// third step of DefineTypeVariable re-reads Res, so it sees this new value.
result = env.setVariable(SymbolNames.Res, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolNames.BoundTo, env.lookupVariable(SymbolNames.Parent)).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals));
break;
case 203:
// This arm applies ExternalBound to SymbolV and to a second argument. That argument comes from
// testing Owner with IsModuleName and picking ModuleName or Owner through arms 201/202.
result = env.lookupVariable(SymbolNames.ExternalBound).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(env.lookupVariable(SymbolNames.IsModuleName).apply(env.lookupVariable(SymbolNames.Owner).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(202,201,this,env,globals)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
break;
case 204:
// This arm returns the result of MUtils.the_sexecuting, called with Cache and the current value of
// Local.
result = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolNames.Cache, env.lookupVariable(SymbolNames.Local));
break;
case 201:
result = env.lookupVariable(SymbolNames.ModuleName);
break;
case 202:
result = env.lookupVariable(SymbolNames.Owner);
break;
case 199:
result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
break;
case 200:
result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
break;
case 197:
result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
break;
case 198:
result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
break;
case 195:
result = env.lookupVariable(SymbolNames.ModuleName);
break;
case 196:
result = env.lookupVariable(SymbolNames.Owner);
break;
}

return result;
}
/// <summary>
/// Entry matcher for closure 3. The argument list must hold exactly one element, and that element
/// must match the nested AmpersandDot pattern. The result is a stream of frames, or theEmptyStream
/// when nothing matches.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Each apply starts from the empty PairFrame, so bindings from earlier calls never leak into this
// match.
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

// Exactly one argument is required: the list must not be nil, and its cdr must be nil. Zero or two
// or more arguments give the empty stream.
if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) return MatchFunctorArguments(exp.car, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Checks that the element has the AmpersandDot functor and passes the cdr of the checked value on
/// as the list to match.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArguments(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

// A null result from the helper means the functor did not match, so the code falls through to the
// empty stream.
if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandDot))!=null) return BindArgumentList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Matches the first element of the AmpersandDot operands against the AmpersandCall pattern. For
/// every frame that produces, it then matches the remaining elements, through call label 9.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgumentList(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

// An empty operand list fails at once. Otherwise exp.cdr is captured in the
// GenericInternalFunction state, so label 9 receives it as state[0] and the frame as arg.
if ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return MatchThirdFunctor(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,9, exp.cdr,env,globals));
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// The operands left after the AmpersandCall element must be exactly one item. That item is then
/// matched as AmpersandId and extended into the frame handed in through call label 9.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindUnaryArgument(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

// Two trailing items, or none, reject the frame here and give the empty stream.
if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) return MatchUnaryFunctor(exp.car, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Matches exp as AmpersandId, then uses label 8 to also bind the whole of exp to SymbolM in every
/// resulting frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchUnaryFunctor(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable istreambeta=null;


// MatchSecondFunctor reassigns only its own parameter, so exp here is still the unreduced element
// that label 8 captures.
istreambeta= MatchSecondFunctor(exp, cframe, env, globals);

// Label 8 routes each frame to BindExpression together with this original exp.
return istreambeta.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,8, exp,env,globals));
}
/// <summary>
/// Adds SymbolM, bound to the whole AmpersandId expression, to the frame.
/// ApplyTransformedExpression passes that value on later.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolM,exp));
return cframe;
}
/// <summary>
/// First step of the AmpersandId match for the trailing element. Its single operand is bound to
/// SymbolE.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondFunctor(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId))!=null) return BindSingleConsequent(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Accepts only a one-item operand list and binds that item to SymbolE in a new frame, which is
/// returned as a one-solution result.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleConsequent(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

// For example, if the operands after the AmpersandId check are (t), the frame gains SymbolE = t.
// Operands () or (t u) give the empty stream.
if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolE,exp.car));
return cframe;
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Matches the first AmpersandDot operand as AmpersandCall. Its first operand and the rest are
/// matched separately.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdFunctor(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandCall))!=null) return BindThirdArgumentList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Needs at least one operand. The head goes to EvaluateHeadOperand and the tail, exp.cdr, is
/// captured for label 7, which binds it as Args.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindThirdArgumentList(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

// The flatmap runs label 7 once for each frame the head match yields, so each alternative shape of
// the head gets its own Args binding.
if ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return EvaluateHeadOperand(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,7, exp.cdr,env,globals));
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Binds the remaining AmpersandCall operands to Args. Any length, including nil, is accepted.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCompoundSegment(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The list is passed twice. BindSegmentFrame reads only its first copy.
return BindSegmentFrame(exp, exp, cframe, env, globals);
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// A SegmentAtom spans exp up to Compound.nil. With tail (a b), Args holds a segment over (a b);
// with tail nil, it holds an empty segment.
cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.Args,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
/// <summary>
/// Tries the head operand against the alternative patterns. Each frame that matches then also gets
/// the whole head bound to SymbolB, through label 6.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateHeadOperand(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable istreambeta=null;


istreambeta= EvaluateWithPromise(exp, cframe, env, globals);

// Label 6 gets the original head as state[0] and the matched frame as arg.
return istreambeta.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,6, exp,env,globals));
}
/// <summary>
/// Binds the unreduced head operand to SymbolB. ApplyTransformedExpression passes it to the
/// AmpersandDot value together with SymbolM.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPredicate(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolB,exp));
return cframe;
}
/// <summary>
/// Builds a stream of alternatives for the head operand. An AmpersandDot match comes first,
/// interleaved with a promise that tries AmpersandDotWith and then AmpersandId, through labels 5
/// and 4.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateWithPromise(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The incoming frame is kept in cframe2 so the deferred alternatives start from the same frame as
// the first one.
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe2= cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable istreambeta=null;


istreambeta= MatchLeadingFunctor(exp, cframe, env, globals);

// Label 5 is wrapped in a GenericPromise, so the later alternatives are only matched when the
// interleaved stream asks for them.
return istreambeta.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,5, exp,cframe2,env,globals));
}
/// <summary>
/// Last alternative, reached through promise label 4: the head operand as an AmpersandId form.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchSexpBinding(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return MatchAlternativeFunctor(exp, cframe, env, globals);
}
/// <summary>
/// Second alternative, reached through promise label 5. Call case 5 interleaves it with the label 4
/// promise, which completes the chain of three alternatives.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DelegateFrameEvaluation(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return MatchCompoundFunctor(exp, cframe, env, globals);
}
/// <summary>
/// Checks the AmpersandId functor and requires exactly one operand, which is bound to SymbolX.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternativeFunctor(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId))!=null) return BindAlternativeArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// For example, an AmpersandId head with operands (x) adds SymbolX = x. Any other operand count
/// gives the empty stream, so this alternative contributes no frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternativeArgument(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolX,exp.car));
return cframe;
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Checks the AmpersandDotWith functor and binds all of its operands as one segment under SymbolS.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCompoundFunctor(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandDotWith))!=null) return BindCompoundArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// The list is passed twice. The segment binder reads only its first copy.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCompoundArguments(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return BindCompoundSegmentFrame(exp,exp,cframe,env,globals);
}
/// <summary>
/// Binds SymbolS to a SegmentAtom over the whole operand list, which may be nil.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCompoundSegmentFrame(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolS,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
/// <summary>
/// Checks the AmpersandDot functor on the head operand. It binds SymbolS like the AmpersandDotWith
/// alternative, so both shapes hand SymbolS to the body the same way.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingFunctor(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandDot))!=null) return BindLeadingArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// The list is passed twice. BindLeadingSegmentFrame reads only its first copy.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLeadingArguments(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return BindLeadingSegmentFrame(exp,exp,cframe,env,globals);
}
/// <summary>
/// Binds SymbolS to a SegmentAtom spanning the full operand list.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLeadingSegmentFrame(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolS,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
/// <summary>
/// Body of closure 3. It needs SymbolB and SymbolM in env, which means one of the matched frames
/// must already be adjoined.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyTransformedExpression(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Calls the value bound to AmpersandDot with the argument list (SymbolB, SymbolM), then calls the
// value bound to BoundTo with that result as its only argument. The crossCons chains terminated by
// Compound.nil build each argument list.
return env.lookupVariable(SymbolNames.BoundTo).apply(env.lookupVariable(SymbolNames.AmpersandDot).apply(env.lookupVariable(SymbolNames.SymbolB).crossCons(env.lookupVariable(SymbolNames.SymbolM).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
}
/// <summary>
/// Matcher for closure 2. It binds the single argument to SymbolV, and any other argument count
/// gives the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleFrame(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolV,exp.car));
return cframe;
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body of closure 2. It computes Res in three ordered steps and returns Res as it stands after all
/// of them. forceAllSolutions runs every solution of each step before the next step starts.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeVariable(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Step one defines Res in this environment. It tests SymbolV with IsLocallyBound and, for each
// answer, takes arm 203 or arm 204 of ifmethod.
env.defineVariable(SymbolNames.Res,env.lookupVariable(SymbolNames.IsLocallyBound).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(204,203,this,env,globals))).forceAllSolutions();
// Step two compares Res with SymbolV using IsEqual and runs arm 205 or arm 206 on the result. Arm
// 206 can replace Res with Parent's BoundTo of SymbolV.
env.lookupVariable(SymbolNames.IsEqual).apply(env.lookupVariable(SymbolNames.Res).crossCons(env.lookupVariable(SymbolNames.SymbolV).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(206,205,this,env,globals)).forceAllSolutions();
// Step three repeats the same comparison against the Res that step two may have changed. Its arms
// are 207 (TRUE) and 208, which runs EvaluateTypeBody.
env.lookupVariable(SymbolNames.IsEqual).apply(env.lookupVariable(SymbolNames.Res).crossCons(env.lookupVariable(SymbolNames.SymbolV).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(208,207,this,env,globals)).forceAllSolutions();
// Returns Res as changed by the steps above. It is not the value of the last step.
return env.lookupVariable(SymbolNames.Res);
}
/// <summary>
/// Matches the head of SymbolV as AmpersandId with one operand, bound to SymbolA. On success it
/// continues with EvaluateTypeRules. Otherwise it returns Compound.nil.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypeBody(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// Only the first element of SymbolV's stream is inspected.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp hd = env.lookupVariable(SymbolNames.SymbolV).getHead(); 
Zenletia.Kablok.Runtime.evaluator.streams.Flowable iss=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

// Only the first frame of the match is adjoined. The AmpersandId pattern binds a single operand,
// so it yields at most this one frame.
if ( (((object)(iss=MatchFirstFunctor(hd, cframe, env, globals)))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ){
env=env.adjoin(iss.getHead());
return EvaluateTypeRules( env,  globals);
 } else {iss=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;

 }
}
/// <summary>
/// Looks up the modifier type of SymbolA with GetTypeModif. If it is Compound.nil, the result is
/// Compound.nil. Otherwise the type is bound to OtherType and the constraints are recorded.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypeRules(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// Only the head of GetTypeModif's result is used as the type expression.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolNames.GetTypeModif).apply(env.lookupVariable(SymbolNames.SymbolA).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).getHead(); 
Zenletia.Kablok.Runtime.evaluator.streams.Flowable iss=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

// CheckEmptyExpression succeeds only on an empty type. For expr = Compound.nil it returns the nil
// frame, so Compound.nil is returned. For any other expr it gives the empty stream, and
// BindHeadFrame binds the expr.
if ( (((object)(iss=CheckEmptyExpression(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ) return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; else if ( (((object)(iss=BindHeadFrame(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ){
env=env.adjoin(iss.getHead());
return ForceTypeConstraints( env,  globals);
 } else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
/// <summary>
/// Computes a value R as Rest applied to OtherType and to GetInitial of OtherType. It records
/// SymbolV Arrow R through the AddBinding of TyperCurrentProcScope, then stores R in Res.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForceTypeConstraints(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// forceAllSolutions runs the AddBinding call at once, for its effect, before Res is set.
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolNames.AddBinding,env.lookupVariable(SymbolNames.TyperCurrentProcScope)).apply(env.lookupVariable(SymbolNames.Arrow).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(env.lookupVariable(SymbolNames.Rest).apply(env.lookupVariable(SymbolNames.OtherType).crossCons(env.lookupVariable(SymbolNames.GetInitial).apply(env.lookupVariable(SymbolNames.OtherType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).forceAllSolutions();
// R is built here a second time, with the same calls as the line above. Its value is written to
// Res with setVariable and is also returned.
return env.setVariable(SymbolNames.Res,env.lookupVariable(SymbolNames.Rest).apply(env.lookupVariable(SymbolNames.OtherType).crossCons(env.lookupVariable(SymbolNames.GetInitial).apply(env.lookupVariable(SymbolNames.OtherType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals));
}
/// <summary>
/// Binds the non-empty type expression to OtherType. ForceTypeConstraints reads it from there.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadFrame(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.OtherType,expr)); 
return cframe;
}
/// <summary>
/// Inverted test: an empty expression counts as a match and returns the given frame. A non-empty
/// one gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEmptyExpression(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if ( ((object)expr!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) 
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
}
/// <summary>
/// Checks the AmpersandId functor on the head of SymbolV for EvaluateTypeBody.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstFunctor(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId))!=null) return BindFirstArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Binds the single operand to SymbolA. Any other operand count gives the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstArgument(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolA,exp.car));
return cframe;
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Matcher for closure 1. It binds exactly one argument to SymbolV.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstFrame(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolV,exp.car));
return cframe;
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body of closure 1. It tests SymbolV with IsBound and maps each answer to the TRUE or FALSE
/// constant through arms 199 and 200.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypeEnvironment(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return env.lookupVariable(SymbolNames.IsBound).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(200,199,this,env,globals));
}
/// <summary>
/// Matcher for closure 0. It binds exactly one argument to SymbolV.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstSingleFrame(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolV,exp.car));
return cframe;
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body of closure 0. It starts a chain of tests: each later test runs only when the one before
/// produced Globals.FALSE. The first result that is not FALSE ends the chain and is returned.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyEnvironmentClosure(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The first test is IsLocallyBound of SymbolV. Each of its results goes to ReduceConditionTrue
// through label 3.
return env.lookupVariable(SymbolNames.IsLocallyBound).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3, env,globals));
}
/// <summary>
/// Second link of the chain. A symbolic result cannot be reduced and throws. FALSE moves on to the
/// next test, and any other value is returned unchanged.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionTrue(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

// An unresolved symbolic condition stops the whole rule with UnknownErrorException instead of
// choosing a branch.
if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
// On FALSE, this link computes ExternalBound of SymbolV and of the ModuleName-or-Owner choice from
// arms 195/196. It compares that with SymbolV using IsEqual, turns the result into TRUE or FALSE
// through arms 197/198, and passes it to label 2.
if ((object)arg==Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return env.lookupVariable(SymbolNames.IsEqual).apply(env.lookupVariable(SymbolNames.ExternalBound).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(env.lookupVariable(SymbolNames.IsModuleName).apply(env.lookupVariable(SymbolNames.Owner).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(196,195,this,env,globals)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolNames.SymbolV).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(198,197,this,env,globals)).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2, env,globals));
return arg;
}
/// <summary>
/// Third link. If the previous test gave FALSE, it asks Parent's IsBound about SymbolV and hands
/// the answer to label 1.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionBranch(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
// For example, if the equality test gave FALSE and Parent's IsBound gives TRUE, label 1 returns
// TRUE and the chain stops there.
if ((object)arg==Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolNames.IsBound,env.lookupVariable(SymbolNames.Parent)).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,1, env,globals));
return arg;
}
/// <summary>
/// Fourth link. A FALSE result from Parent's IsBound leads to EvaluateConditionHead, whose answer
/// ends in ReduceConditionFalse.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionGuard(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
if ((object)arg==Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return EvaluateConditionHead(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0, env,globals));
return arg;
}
/// <summary>
/// Same matching as EvaluateTypeBody: the head of SymbolV must be an AmpersandId form with one
/// operand. A failed match yields FALSE, not Compound.nil.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateConditionHead(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp hd = env.lookupVariable(SymbolNames.SymbolV).getHead(); 
Zenletia.Kablok.Runtime.evaluator.streams.Flowable iss=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

// Only the first frame of the match is adjoined before the tail step runs.
if ( (((object)(iss=MatchConditionFunctor(hd, cframe, env, globals)))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ){
env=env.adjoin(iss.getHead());
return EvaluateConditionTail( env,  globals);
 } else {iss=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;

 }
}
/// <summary>
/// Finds the modifier type of SymbolA. An empty type gives FALSE. A non-empty type is bound to
/// OtherType and recorded by ForceConditionConstraints.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateConditionTail(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolNames.GetTypeModif).apply(env.lookupVariable(SymbolNames.SymbolA).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).getHead(); 
Zenletia.Kablok.Runtime.evaluator.streams.Flowable iss=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

// As in EvaluateTypeRules, the empty check comes first. Here its success gives FALSE instead of
// Compound.nil.
if ( (((object)(iss=CheckEmptyCondition(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ) return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; else if ( (((object)(iss=BindConditionFrame(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ){
env=env.adjoin(iss.getHead());
return ForceConditionConstraints( env,  globals);
 } else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
/// <summary>
/// Records SymbolV Arrow R in the AddBinding of TyperCurrentProcScope, where R is Rest of OtherType
/// and GetInitial of OtherType. It leaves Res untouched and reports TRUE.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForceConditionConstraints(
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// forceAllSolutions makes the binding happen before TRUE is returned.
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolNames.AddBinding,env.lookupVariable(SymbolNames.TyperCurrentProcScope)).apply(env.lookupVariable(SymbolNames.Arrow).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(env.lookupVariable(SymbolNames.Rest).apply(env.lookupVariable(SymbolNames.OtherType).crossCons(env.lookupVariable(SymbolNames.GetInitial).apply(env.lookupVariable(SymbolNames.OtherType).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).forceAllSolutions();
return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
}
/// <summary>
/// Binds the non-empty type expression to OtherType for ForceConditionConstraints.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindConditionFrame(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.OtherType,expr)); 
return cframe;
}
/// <summary>
/// Inverted test: only an empty expression returns the given frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEmptyCondition(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if ( ((object)expr!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) 
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else return cframe;
}
/// <summary>
/// Checks the AmpersandId functor on the head of SymbolV for the condition chain.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConditionFunctor(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolNames.AmpersandId))!=null) return BindConditionArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Binds the single operand to SymbolA. Any other operand count gives the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindConditionArgument(
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if ( ((object)exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolNames.SymbolA,exp.car));
return cframe;
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Last link of the chain. FALSE stays FALSE, any other constant value passes through, and a
/// symbolic value throws like the earlier links.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionFalse(
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg,
Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (arg.symbolicP()) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
if ((object)arg==Zenletia.Kablok.Runtime.evaluator.Globals.FALSE) return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
return arg;
}
/// <summary>
/// Resumes steps scheduled with GenericInternalFunction or GenericPromise. The label selects the
/// method, and state holds the arguments captured when the step was scheduled.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;


// Labels 0 to 3 take state [env, globals], with arg being the test result. Labels 4 and 5 take
// [exp, frame, env, globals]. Labels 6 to 9 take [exp, env, globals], with arg being the frame.
// Label 10 takes [globals], with arg being the frame.
switch (label) {
// Labels 0 to 3 form the closure 0 chain in reverse. Label 3 is the first link and label 0 the
// last.
case 0: result = ReduceConditionFalse(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
break;
case 1: result = ReduceConditionGuard(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
break;
case 2: result = ReduceConditionBranch(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
break;
case 3: result = ReduceConditionTrue(arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0], (Zenletia.Kablok.Runtime.evaluator.Globals)state[1]);
break;
// Promise for the third head alternative, AmpersandId. No further alternative follows it.
case 4: result = DispatchSexpBinding(
(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
break;
// Matches the AmpersandDotWith alternative and interleaves it with a new promise for label 4, so
// the three head alternatives are produced fairly from one stream.
case 5: result = DelegateFrameEvaluation(
(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,4,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
break;
// Labels 6 to 9 each take the current frame as arg and extend it with more bindings.
case 6: result = BindPredicate(
(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
break;
case 7: result = BindCompoundSegment(
(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
break;
case 8: result = BindExpression(
(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
break;
case 9: result = BindUnaryArgument(
(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
break;
// Label 10 adjoins each frame to this closure's own env field and runs the closure 3 body once per
// frame. The joined environment passes through the type-level field
// InternalFunction.addjoinresult.
case 10: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead());
result = ApplyTransformedExpression(
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,
(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
break;
}
return result;
}
/// <summary>
/// Chooses which rule apply runs. Values 0 to 3 have cases in apply.
/// </summary>
int closureid=0; 
/// <summary>
/// The environment goes to the ClosureAtom base, and apply and call later read it as env. The cid
/// decides the rule.
/// </summary>
public TypeRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
closureid=cid;
}
/// <summary>
/// Matches args for the rule picked by closureid, then evaluates that rule's body in env joined
/// with the resulting frame. exp decides what happens when the match fails, and for rule 3 whether
/// every match is used.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable iss=null;


// Rules 0 to 2 use only the first matching frame. Their patterns bind a single argument, so they
// produce at most one frame.
switch (closureid) {
// Rule 3 may produce several frames, one for each head alternative that matches.
case 3: iss=BindSingleArgument(args,env, globals);
// Unless exp is CallXOperator, only the first frame is used. With CallXOperator, label 10
// evaluates the body for every frame, and the results are joined by flatmap.
if ( (iss!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ) if ((object)exp!=SymbolNames.CallXOperator) result = ApplyTransformedExpression( env.adjoin(iss.getHead()), globals); else result=iss.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,10,globals));
break;
case 2: iss=BindSingleFrame(args,env, globals); if ( (iss!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ) result =DefineTypeVariable( env.adjoin(iss.getHead()), globals);
break;
case 1: iss=BindFirstFrame(args,env, globals); if ( (iss!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ) result =EvaluateTypeEnvironment( env.adjoin(iss.getHead()), globals);
break;
case 0: iss=BindFirstSingleFrame(args,env, globals); if ( (iss!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) ) result =ApplyEnvironmentClosure( env.adjoin(iss.getHead()), globals);
break;
}
// A failed match with exp equal to CallXOperator gives the empty stream. A SymbolAtom exp is
// returned as the result. Any other exp throws OutOfTheLanguageException.
if ( (iss==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) if ((object)exp==SymbolNames.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result=exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
// After a successful match, the result is the value of the rule body, or the flatmapped stream for
// rule 3 with CallXOperator.
return result;
}
}
}
