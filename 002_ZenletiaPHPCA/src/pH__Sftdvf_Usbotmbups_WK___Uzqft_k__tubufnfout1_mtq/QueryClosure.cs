/*
 * Implements three closures chosen by closureid. Each one matches its argument list into a frame
 * of bindings and then evaluates a body in the closure's environment extended by that frame.
 * Matching helpers return either a Frame or KStream.theEmptyStream. Matching steps are chained
 * with flatmap through call, whose integer labels route back into the helpers with captured state
 * arrays. Bodies look up symbols in the environment and apply them to lists built with crossCons
 * and crossAppend. Closure 1 also gathers all solutions of a sub-query, tests the first one and
 * branches through ifmethod.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.literals;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
[Serializable]
public class QueryClosure : ClosureAtom
{
/// <summary>
/// Chooses which matcher and body apply runs. It is set only by the constructor.
/// </summary>
private int closureid = 0;
/// <summary>
/// Supplies the two branches for the ifinternalfunction built in EvaluateAllSolutions. Both apply
/// m12604 to a list that starts with m13900 and ends with the spliced result of z113723 on the
/// z113893 segment. Label 1297 also puts z113207 applied to z113901 in front. Unknown labels return
/// null.
/// </summary>
public override Flowable ifmethod (int label, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Flowable r = null;

switch (label)
{
  case 1297:
    r = env.lookupVariable(Symbols.m12604).apply((Flowable)env.lookupVariable(Symbols.z113207).apply((Flowable)env.lookupVariable(Symbols.z113901).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)env.lookupVariable(Symbols.m13900).crossCons((Flowable)env.lookupVariable(Symbols.z113723).apply((Flowable)env.lookupVariable(Symbols.z113893).crossCons((Flowable)Compound.nil),null,globals).crossAppend((Flowable)Compound.nil))),null,globals);
    break;
  case 1298:
    r = env.lookupVariable(Symbols.m12604).apply((Flowable)env.lookupVariable(Symbols.m13900).crossCons((Flowable)env.lookupVariable(Symbols.z113723).apply((Flowable)env.lookupVariable(Symbols.z113893).crossCons((Flowable)Compound.nil),null,globals).crossAppend((Flowable)Compound.nil)),null,globals);
    break;
}

return r;
}

/// <summary>
/// Matcher for closure 2. Starting from an empty frame, it binds z113921 to a segment covering the
/// whole argument list, with no shape check.
/// </summary>
public Flowable EvaluateFromExpression (Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Frame cframe = PairFrame.nil;
return BindSegmentFrame (exp,exp,cframe,env,globals);
}

/// <summary>
/// The assignment's value is the extended frame, so that frame is returned as the match result.
/// iseg is not read.
/// </summary>
public Flowable BindSegmentFrame (Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    => cframe=cframe.addBinding(new Binding(Symbols.z113921,(Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
/// <summary>
/// Applies m13880 to the z113921 segment spliced into a list, then passes that result as the only
/// argument to z113723.
/// </summary>
public Flowable ExpandReversedSegment (Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    => env.lookupVariable(Symbols.z113723).apply( env.lookupVariable(Symbols.m13880).apply(env.lookupVariable(Symbols.z113921).crossAppend((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil),null,globals);
/// <summary>
/// Matcher for closure 1. The argument list must hold exactly one item; otherwise the empty stream
/// signals no match.
/// </summary>
public Flowable EvaluateSingleElement (Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Frame cframe = PairFrame.nil;
if (exp!=Compound.nil && exp.cdr==Compound.nil) return EvaluateSegmentAtom (exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// Only a SegmentAtom matches, and its elements continue into EvaluateSequence.
/// </summary>
public Flowable EvaluateSegmentAtom (Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if (exp is SegmentAtom) return EvaluateSequence (((SegmentAtom)exp).segmentValue(),cframe,env,globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// The head element is matched first, and each frame it yields goes through call label 2 to match
/// the remaining elements. The sequence therefore needs at least two items: (h x y) binds h's
/// argument, then x, then a segment of (y).
/// </summary>
public Flowable EvaluateSequence (Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if (exp!=Compound.nil) return EvaluateHead (exp.car,cframe,env,globals).flatmap(new GenericInternalFunction (this,2,new object[] {exp.cdr,env,globals}));
else return KStream.theEmptyStream;
}

/// <summary>
/// An empty remainder fails here. Otherwise the first remaining element is bound to m13892.
/// </summary>
public Flowable BindFirstAndRest (Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if (exp!=Compound.nil) {
    cframe=cframe.addBinding(new Binding(Symbols.m13892,(Flowable)exp.car));
    exp = exp.cdr;
} else return KStream.theEmptyStream;
return  BindRestSegment (exp,exp,cframe,env,globals)  ;
}

/// <summary>
/// z113893 becomes a segment of whatever remains, which may be empty.
/// </summary>
public Flowable BindRestSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    => cframe=cframe.addBinding(new Binding(Symbols.z113893,(Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
/// <summary>
/// After the functor check, call label 1 adds a binding of the whole head expression to z113901 on
/// each resulting frame.
/// </summary>
public Flowable EvaluateHead (Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Flowable s = null;
s = MatchFunctorCall (exp,cframe,env,globals);
return s.flatmap(new GenericInternalFunction (this,1,new object[] {exp,env,globals}));
}

public Flowable BindSingleValue (Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
cframe=cframe.addBinding(new Binding(Symbols.z113901,(Flowable)exp));
return cframe;
}

/// <summary>
/// WfeHelper returns null when exp is not a call of the m12590 functor. Otherwise that call's
/// arguments, its cdr, are checked further.
/// </summary>
public Flowable MatchFunctorCall (Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// unification expression
if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m12590))!=null) return BindSingleItem (((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// The functor call must carry exactly one argument, and that argument is bound to z113909.
/// </summary>
public Flowable BindSingleItem (Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if (exp!=Compound.nil && exp.cdr==Compound.nil) {
    cframe=cframe.addBinding(new Binding(Symbols.z113909,(Flowable)exp.car));
    return cframe;
} else return KStream.theEmptyStream;
}

/// <summary>
/// Defines m13900 in env as z113207 applied to the one-element list of m13892 and forces all its
/// solutions before the test. The TRUE or FALSE from HasSolution then flows into
/// ifinternalfunction, which selects label 1298 or 1297 of ifmethod.
/// </summary>
public Flowable EvaluateAllSolutions (Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
((Sexp)env.defineVariable(Symbols.m13900,env.lookupVariable(Symbols.z113207).apply((Flowable)env.lookupVariable(Symbols.m13892).crossCons((Flowable)Compound.nil),null,globals))).forceAllSolutions();
  return HasSolution (env,globals).flatmap(new ifinternalfunction (1298,1297,(Ifable)this,env,globals));
}

/// <summary>
/// Only the head of m13900 is examined. It counts as TRUE when it is a z113367 functor call with no
/// arguments. The frame built by the match is not kept.
/// </summary>
public Flowable HasSolution (Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Sexp r = env.lookupVariable(Symbols.m13900).getHead();
Flowable res = null;
Frame cframe = PairFrame.nil;
if ((res = MatchEmptyCheck (r,cframe,env,globals)) != KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
else {
  return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}

public Flowable MatchEmptyCheck (Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// unification expression
if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z113367))!=null) return RequireEndOfList (((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// Succeeds, returning the frame unchanged, only when there are no arguments.
/// </summary>
public Flowable RequireEndOfList (Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if (exp==Compound.nil) return cframe;
else return KStream.theEmptyStream;
}

/// <summary>
/// Matcher for closure 0. It takes the same single-segment argument as closure 1, but splits the
/// segment directly into head and rest.
/// </summary>
public Flowable EvaluateRestArgument (Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Frame cframe = PairFrame.nil;
if (exp!=Compound.nil && exp.cdr==Compound.nil) return EvaluateRestSegment (exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}

public Flowable EvaluateRestSegment (Sexp exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if (exp is SegmentAtom) return BindListHead (((SegmentAtom)exp).segmentValue(),cframe,env,globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// Example: a segment (a b c) binds m13892 to a and z113893 to a segment of (b c). An empty segment
/// fails.
/// </summary>
public Flowable BindListHead (Compound exp, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if (exp!=Compound.nil) {
    cframe=cframe.addBinding(new Binding(Symbols.m13892,(Flowable)exp.car));
    exp = exp.cdr;
} else return KStream.theEmptyStream;
return  BindListRest (exp,exp,cframe,env,globals)  ;
}

public Flowable BindListRest (Compound exp, Compound iseg, Frame cframe, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    => cframe=cframe.addBinding(new Binding(Symbols.z113893,(Flowable)new SegmentAtom(exp, (Compound)Compound.nil)));
/// <summary>
/// Applies m12604 to a list. Its first element is z113207 applied to (m13892), and its remaining
/// elements are spliced in by crossAppend from z113723 applied to the z113893 segment.
/// </summary>
public Flowable BuildConjunction (Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    => env.lookupVariable(Symbols.m12604).apply( env.lookupVariable(Symbols.z113207).apply((Flowable)env.lookupVariable(Symbols.m13892).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)env.lookupVariable(Symbols.z113723).apply((Flowable)env.lookupVariable(Symbols.z113893).crossCons((Flowable)Compound.nil),null,globals).crossAppend((Flowable)Compound.nil)),null,globals);
/// <summary>
/// Continuation dispatcher for flatmap. Labels 1 and 2 continue matching with arg as the frame.
/// Labels 0, 3 and 4 adjoin the frame at arg's head to the closure's env and run the body of
/// closure 0, 1 or 2. Unknown labels return null.
/// </summary>
public override Flowable call (int label, object[] state, Sexp arg)
{
Flowable r = null;

switch (label)
{
  case 0:
    // The static addjoinresult is written here and read on the next line, so the extended
    // environment is used before any other call can overwrite it.
    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
    r = BuildConjunction (InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
    break;
  case 1:
    r = BindSingleValue ((Sexp)state[0],(Frame)arg,(Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
    break;
  case 2:
    r = BindFirstAndRest ((Compound)state[0],(Frame)arg,(Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
    break;
  case 3:
    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
    r = EvaluateAllSolutions (InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
    break;
  case 4:
    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
    r = ExpandReversedSegment (InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
    break;
}

return r;
}

/// <summary>
/// The captured environment goes to the base class; globals is not stored.
/// </summary>
public QueryClosure (int cid, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env)
{
closureid = cid;
}

/// <summary>
/// Matches args with the matcher for closureid. On success, the body runs in env extended by the
/// matched frame.
/// </summary>
public override Flowable apply (Compound args, Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Flowable f = null;
Flowable exps = null;

switch (closureid)
{
  case 2:
    exps = EvaluateFromExpression(args,env,globals);
    // The else pairs with the inner if. When exp is not m12790, only the first matching frame is
    // evaluated; when it is m12790, the body is mapped over every frame through call label 4.
    if (exps!=KStream.theEmptyStream) if (exp!=Symbols.m12790) f = ExpandReversedSegment (env.adjoin((Frame)exps.getHead ()),globals);
else f = exps.flatmap(new GenericInternalFunction (this,4,new object[] {globals}));
    break;
  case 1:
    exps = EvaluateSingleElement(args,env,globals);
    if (exps!=KStream.theEmptyStream) if (exp!=Symbols.m12790) f = EvaluateAllSolutions(env.adjoin((Frame)exps.getHead ()),globals);
else f = exps.flatmap(new GenericInternalFunction (this,3,new object[] {globals}));
    break;
  case 0:
    exps = EvaluateRestArgument(args,env,globals);
    if (exps!=KStream.theEmptyStream) if (exp!=Symbols.m12790) f = BuildConjunction(env.adjoin((Frame)exps.getHead ()),globals);
else f = exps.flatmap(new GenericInternalFunction (this,0,new object[] {globals}));
    break;
}

// When matching failed, m12790 gives an empty stream, any other symbol is returned unchanged, and
// any other exp throws. For a closureid other than 0, 1 or 2, exps stays null, so this test is
// false and f, still null, is returned.
if (exps == KStream.theEmptyStream)
  if (exp == Symbols.m12790)
    return KStream.theEmptyStream;
  else if (exp is SymbolAtom)
    return exp;
  else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);

return f;
}
}
}
