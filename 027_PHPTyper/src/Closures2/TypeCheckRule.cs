/*
 * Defines two type constructors, TypeCheckRule and SegmentRule, and the closure classes
 * MatchRuleClosure, EmptyListRule and ExecutingRule. Each constructor binds TyperSymbols.m1620 to
 * itself when built, and Install also binds it under the given functor. Their execbody fills the
 * environment with computed values and numbered closures, and their match turns an argument list
 * into a binding frame or KStream.theEmptyStream. Each closure's apply picks a body by closureid,
 * matches args into a frame, and evaluates that body in env.adjoin(frame). When nothing matches,
 * apply falls back on exp: if exp is TyperSymbols.z11821 it returns the empty stream, if exp is
 * any other SymbolAtom it returns exp, and otherwise it throws OutOfTheLanguageException.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures2 {
[System.SerializableAttribute()]
public class TypeCheckRule : TypeConstructor {
/// <summary>
/// Construction has a side effect: it stores e and g and binds TyperSymbols.m1620 in e to this
/// instance.
/// </summary>
public TypeCheckRule(Environment e, Globals g) : base(TyperSymbols.z11927) {
env = e;
globals = g;
type = TyperSymbols.m1620;
e.defineVariable(TyperSymbols.m1620, this);
}

/// <summary>
/// After this call, e holds two names for the same instance: functor, plus the m1620 binding made
/// by the constructor.
/// </summary>
public static Flowable Install(SymbolAtom functor, Environment env, Globals globals) {
return env.defineVariable(
		functor,
		new TypeCheckRule(env, globals));
}

/// <summary>
/// Order matters here. z11639 and m1946 each get their own result of applying m1640 to no
/// arguments. The z11641 closure can only be applied after z11639 is defined, and forceAllSolutions
/// runs all of its solutions eagerly.
/// </summary>
public override void execbody(Environment env, Globals globals) {
env.defineVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1640).apply(
(Compound)Compound.nil, null, globals));
env.defineVariable(TyperSymbols.z11641, new PatternClosure(0, env, globals));
env.defineVariable(TyperSymbols.m1946, env.lookupVariable(TyperSymbols.m1640).apply(
(Compound)Compound.nil, null, globals));
env.defineVariable(TyperSymbols.z11657, new PatternClosure(1, env, globals));
env.lookupVariable(TyperSymbols.z11641).apply(
env.lookupVariable(TyperSymbols.z11639).crossCons(Compound.nil), null, globals).forceAllSolutions()
;
// Looks up m1832 in env at this point, so that name must already resolve.
env.defineVariable(TyperSymbols.z11949, env.lookupVariable(TyperSymbols.m1668).apply(
env.lookupVariable(TyperSymbols.z12015).crossCons(env.lookupVariable(TyperSymbols.m1832).crossCons(Compound.nil)), null, globals));
env.defineVariable(TyperSymbols.m1760, new PatternClosure(2, env, globals));
env.defineVariable(TyperSymbols.m1760, new PatternClosure(3, env, globals));
env.defineVariable(TyperSymbols.m1666, new TemplateClosure(0, env, globals));
env.defineVariable(TyperSymbols.m2000, Globals.FALSE);
}

/// <summary>
/// Accepts exactly one element of type z11941. For example, (x) gives a frame with m1832 bound to
/// x, while () or (x y) gives the empty stream.
/// </summary>
public override Flowable match(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if(exp != Compound.nil
 && exp.cdr == Compound.nil){
if(AMHelper.isType(TyperSymbols.z11941, exp.car, env, globals))
cframe = 
cframe.addBinding(new Binding(TyperSymbols.m1832, exp.car));
else
 return KStream.theEmptyStream;
return 
cframe;
}else return KStream.theEmptyStream;
}
}
[System.SerializableAttribute()]
public class EmptyListRule : ClosureAtom {
private int closureid = 0;

public EmptyListRule(int cid, Environment env, Globals globals) : base(env) {
closureid = cid;
}

/// <summary>
/// Applies m1668 to the two-element list made of the value of m1832 and the constant
/// TyperConstants.z11669.
/// </summary>
public Flowable BuildCompound(Environment env, Globals globals) {
return env.lookupVariable(TyperSymbols.m1668).apply(
env.lookupVariable(TyperSymbols.m1832).crossCons(((Sexp)TyperConstants.z11669).crossCons(Compound.nil)), null, globals);
}

public override Flowable apply(Compound args, Flowable exp, Globals globals) {
Flowable answer = null;
Flowable frames = null;
switch (closureid) {
case 0: 
// Matches only an empty argument list. The empty frame is then adjoined, so the body sees only the
// closure's own environment.
if (args == Compound.nil) {
frames = PairFrame.nil;
answer = BuildCompound(
env.adjoin((Frame)frames.getHead())
, globals);
}
else frames = KStream.theEmptyStream;
break;
}
// Shared fallback for a failed match: the z11821 marker yields the empty stream, another symbol is
// returned unchanged, and anything else is rejected.
if(frames == KStream.theEmptyStream) {
if(exp == TyperSymbols.z11821)
answer = KStream.theEmptyStream;
else if(exp is SymbolAtom)
answer = exp;
else throw new OutOfTheLanguageException(exp);
}
return answer;
}
}
[System.SerializableAttribute()]
public class MatchRuleClosure : ClosureAtom {
private int closureid = 0;

public MatchRuleClosure(int cid, Environment env, Globals globals) : base(env) {
closureid = cid;
}

/// <summary>
/// First step of a chain: args must hold one element, that element must pass
/// wfeFunctorCheckExpression against m1924, and the cdr of the checked result must hold exactly one
/// item, which is bound as z11683.
/// </summary>
public Flowable MatchArgument(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if(exp != Compound.nil
 && exp.cdr == Compound.nil)
return MatchFunctor(exp.car, cframe, env, globals);
else return KStream.theEmptyStream;
}

public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TyperSymbols.m1924)) != null)
return BindArgument(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}

public Flowable BindArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
if(exp != Compound.nil
 && exp.cdr == Compound.nil) {
	cframe = 
cframe.addBinding(new Binding(TyperSymbols.z11683, exp.car));
	return 
cframe;
}else return KStream.theEmptyStream;
}

public Flowable InvokeBinder(Environment env, Globals globals) {
// Applies z11745 to (value of m1832, value of z11683). m1832 comes from env rather than from the
// frame.
return env.lookupVariable(TyperSymbols.z11745).apply(
env.lookupVariable(TyperSymbols.m1832).crossCons(env.lookupVariable(TyperSymbols.z11683).crossCons(Compound.nil)), null, globals);
}

/// <summary>
/// A pure test: it succeeds with an empty frame only when the single argument has type m1958, and
/// binds nothing.
/// </summary>
public Flowable CheckIsType(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if(exp != Compound.nil
 && exp.cdr == Compound.nil){
if(!AMHelper.isType(TyperSymbols.m1958, exp.car, env, globals))
 return KStream.theEmptyStream;
else return 
cframe;
}else return KStream.theEmptyStream;
}

public Flowable ReturnFalse(Environment env, Globals globals) {
return Globals.FALSE;
}

public Flowable ReturnVariable(Environment env, Globals globals) {
return env.lookupVariable(TyperSymbols.z11639);
}

public Flowable BindHead(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if(exp != Compound.nil
 && exp.cdr == Compound.nil) {
	cframe = 
cframe.addBinding(new Binding(TyperSymbols.m1644, exp.car));
	return 
cframe;
}else return KStream.theEmptyStream;
}

/// <summary>
/// Uses setVariable rather than defineVariable, so the existing z11639 binding is updated and body
/// 1 later returns the new value.
/// </summary>
public Flowable AssignValue(Environment env, Globals globals) {
return env.setVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1644));
}

/// <summary>
/// Called back by GenericInternalFunction for each frame, with globals in state[0]. It writes the
/// static InternalFunction.addjoinresult and reads it straight back, so that field is shared by
/// every caller.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg) {
	Flowable answer = null;
switch (label){
case 0:
	InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	answer = 
InvokeBinder(
InternalFunction.addjoinresult, (Globals)state[0]);
	break;
}
return answer;
}

public override Flowable apply(Compound args, Flowable exp, Globals globals) {
Flowable answer = null;
Flowable frames = null;
switch (closureid) {
// Body 3: with the z11821 marker, each matching frame is flatmapped through call(0) and a stream
// comes back; otherwise only the head frame is used.
case 3:
frames = MatchArgument(args, env, globals);
if(frames != KStream.theEmptyStream) {
if(exp != TyperSymbols.z11821)
answer = InvokeBinder(
env.adjoin((Frame)frames.getHead())
, globals);
else {
object[] state = new object[1];
state[0] = globals;
answer = frames.flatmap(new GenericInternalFunction(this, 0, state));
}
}
break;
case 2:
// Body 2 answers FALSE whenever the type test passes.
frames = CheckIsType(args, env, globals);
if(frames != KStream.theEmptyStream)
answer = ReturnFalse(
env.adjoin((Frame)frames.getHead())
, globals);
break;
case 1:
if (args == Compound.nil) {
frames = PairFrame.nil;
answer = ReturnVariable(
env.adjoin((Frame)frames.getHead())
, globals);
}
else frames = KStream.theEmptyStream;
break;
case 0:
// Body 0 takes one argument, binds it as m1644, and stores it into z11639.
frames = BindHead(args, env, globals);
if(frames != KStream.theEmptyStream)
answer = AssignValue(
env.adjoin((Frame)frames.getHead())
, globals);
break;
}
if(frames == KStream.theEmptyStream) {
if(exp == TyperSymbols.z11821)
answer = KStream.theEmptyStream;
else if(exp is SymbolAtom)
answer = exp;
else throw new OutOfTheLanguageException(exp);
}
return answer;
}
}
[System.SerializableAttribute()]
public class SegmentRule : TypeConstructor {
public SegmentRule(Environment e, Globals g) : base(TyperSymbols.m1924) {
env = e;
globals = g;
type = TyperSymbols.m1620;
e.defineVariable(TyperSymbols.m1620, this);
}

public static Flowable Install(SymbolAtom functor, Environment env, Globals globals) {
return env.defineVariable(
		functor,
		new SegmentRule(env, globals));
}

/// <summary>
/// Same order as TypeCheckRule.execbody, but it uses MatchRuleClosure and EmptyListRule, and z11987
/// in place of z12015.
/// </summary>
public override void execbody(Environment env, Globals globals) {
env.defineVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1640).apply(
(Compound)Compound.nil, null, globals));
env.defineVariable(TyperSymbols.z11641, new MatchRuleClosure(0, env, globals));
env.defineVariable(TyperSymbols.m1946, env.lookupVariable(TyperSymbols.m1640).apply(
(Compound)Compound.nil, null, globals));
env.defineVariable(TyperSymbols.z11657, new MatchRuleClosure(1, env, globals));
env.lookupVariable(TyperSymbols.z11641).apply(
env.lookupVariable(TyperSymbols.z11639).crossCons(Compound.nil), null, globals).forceAllSolutions()
;
env.defineVariable(TyperSymbols.z11949, env.lookupVariable(TyperSymbols.m1668).apply(
env.lookupVariable(TyperSymbols.z11987).crossCons(env.lookupVariable(TyperSymbols.m1832).crossCons(Compound.nil)), null, globals));
env.defineVariable(TyperSymbols.m1760, new MatchRuleClosure(2, env, globals));
env.defineVariable(TyperSymbols.m1760, new MatchRuleClosure(3, env, globals));
env.defineVariable(TyperSymbols.m1666, new EmptyListRule(0, env, globals));
env.defineVariable(TyperSymbols.m2000, Globals.FALSE);
}

/// <summary>
/// The first element must have type z11941 and is bound as m1832, and the rest becomes a segment.
/// For example, (t a b) binds m1832 to t and m1980 to a SegmentAtom over (a b), while (t) wraps nil
/// and () fails.
/// </summary>
public override Flowable match(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if(exp != Compound.nil){
if(AMHelper.isType(TyperSymbols.z11941, exp.car, env, globals))
cframe = 
cframe.addBinding(new Binding(TyperSymbols.m1832, exp.car));
else
 return KStream.theEmptyStream;
exp = exp.cdr;
}else return KStream.theEmptyStream;
return BindSegment(exp, exp, cframe, env, globals);
}

public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
// Binds m1980 to a SegmentAtom built from exp and nil.
return cframe.addBinding(new Binding(TyperSymbols.m1980, new SegmentAtom(exp, (Compound)Compound.nil)));
}
}
[System.SerializableAttribute()]
public class ExecutingRule : ClosureAtom {
private int closureid = 0;

public ExecutingRule(int cid, Environment env, Globals globals) : base(env) {
closureid = cid;
}

public Flowable ExecuteSexpression(Environment env, Globals globals) {
// Builds an executor from z11967 and the current value of m1968, then applies it to no arguments.
return MUtils.the_sexecuting(TyperSymbols.z11967, env.lookupVariable(TyperSymbols.m1968)).apply(
(Compound)Compound.nil, null, globals);
}

public Flowable MatchLeadingArgument(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if(exp != Compound.nil
 && exp.cdr == Compound.nil)
return MatchFunctorExpression(exp.car, cframe, env, globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// Same shape as MatchRuleClosure.MatchFunctor, but it checks against z11921.
/// </summary>
public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TyperSymbols.z11921)) != null)
return BindFirstArgument(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}

public Flowable BindFirstArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
if(exp != Compound.nil
 && exp.cdr == Compound.nil) {
	cframe = 
cframe.addBinding(new Binding(TyperSymbols.z11683, exp.car));
	return 
cframe;
}else return KStream.theEmptyStream;
}

public Flowable InvokeLookup(Environment env, Globals globals) {
// Applies m1960 to (value of m1832, value of z11683), where z11683 is bound by BindFirstArgument.
return env.lookupVariable(TyperSymbols.m1960).apply(
env.lookupVariable(TyperSymbols.m1832).crossCons(env.lookupVariable(TyperSymbols.z11683).crossCons(Compound.nil)), null, globals);
}

public override Flowable call(int label, object[] state, Sexp arg) {
	Flowable answer = null;
switch (label){
case 0:
	// Also writes the static InternalFunction.addjoinresult before reading it.
	InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	answer = 
InvokeLookup(
InternalFunction.addjoinresult, (Globals)state[0]);
	break;
}
return answer;
}

public override Flowable apply(Compound args, Flowable exp, Globals globals) {
Flowable answer = null;
Flowable frames = null;
switch (closureid) {
case 1:
if (args == Compound.nil) {
frames = PairFrame.nil;
answer = ExecuteSexpression(
env.adjoin((Frame)frames.getHead())
, globals);
}
else frames = KStream.theEmptyStream;
break;
case 0:
frames = MatchLeadingArgument(args, env, globals);
// With the z11821 marker every matching frame is flatmapped through call(0); otherwise only the
// head frame is evaluated.
if(frames != KStream.theEmptyStream) {
if(exp != TyperSymbols.z11821)
answer = InvokeLookup(
env.adjoin((Frame)frames.getHead())
, globals);
else {
object[] state = new object[1];
state[0] = globals;
answer = frames.flatmap(new GenericInternalFunction(this, 0, state));
}
}
break;
}
// Same fallback as in the other closures: z11821 gives the empty stream, another symbol returns
// exp, and any other value throws.
if(frames == KStream.theEmptyStream) {
if(exp == TyperSymbols.z11821)
answer = KStream.theEmptyStream;
else if(exp is SymbolAtom)
answer = exp;
else throw new OutOfTheLanguageException(exp);
}
return answer;
}
}
}
