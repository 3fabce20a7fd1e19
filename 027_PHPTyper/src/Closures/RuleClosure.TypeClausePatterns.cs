/*
 * Matches nested s-expression terms against fixed shapes and builds frames of variable bindings.
 * Each matcher takes the current term and a Frame, adds bindings with addBinding, and passes the
 * rest of the term to the next matcher in a chain. A mismatch at any step returns
 * KStream.theEmptyStream. A success returns the extended frame, or a stream of frames where a
 * segment can match in more than one way. Segment variables are bound to SegmentAtom spans of a
 * list, and loops widen those spans while later matchers are tried. EvaluateProgramTop and
 * EvaluateConditionalBranches run matchers against values looked up in the environment, adjoin the
 * first matching frame, and call environment functions to build the result.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace PHPTyper.Closures
{
  /**********
 Custom class that extends ClosureAtom
**********/
public partial class RuleClosure
: ClosureAtom
 {
/// <summary>
/// Matches an argument list of the form (key term). It binds ModNameInt to the first element and
/// requires exactly one more element, which ApplyFunctorArguments must accept. An empty list, or
/// one with zero or several elements after the first, yields the empty stream.
/// </summary>
public  Flowable 
BindFirstArgument(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
  if (exp != Compound.nil) {
 
cframe = cframe.addBinding(new Binding( TyperSymbols.ModNameInt,
   ((Flowable) exp.car)));
   exp = exp.cdr;
  }
  else {
 return KStream.theEmptyStream;
  }
 
  // Testing exp.cdr against nil makes the match exact, so a list like (a b c) fails here instead
  // of ignoring c.
  if (exp != Compound.nil && exp.cdr == Compound.nil)
return 
ApplyFunctorArguments(
 exp.car, 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
ApplyFunctorArguments(Sexp  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
// A non-null result means the term is headed by Epair, and its cdr, the Epair arguments, goes on
// to BindSecondArgument.
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null)
return 
BindSecondArgument(
 ((Compound) exp).cdr , 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

/// <summary>
/// Has the same shape as BindFirstArgument one level down. It binds Mapeo to the first Epair
/// argument and requires the single remaining argument to satisfy EvaluateSegmentBody.
/// </summary>
public  Flowable 
BindSecondArgument(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
  if (exp != Compound.nil) {
 
cframe = cframe.addBinding(new Binding( TyperSymbols.Mapeo,
   ((Flowable) exp.car)));
   exp = exp.cdr;
  }
  else {
 return KStream.theEmptyStream;
  }
 
  if (exp != Compound.nil && exp.cdr == Compound.nil)
return 
EvaluateSegmentBody(
 exp.car, 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
EvaluateSegmentBody(Sexp  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
// A SegmentAtom is required here, and its segmentValue list is searched element by element for an
// entry keyed by the ModNameInt value.
if (exp is SegmentAtom)
return 
EvaluateSegmentList(
 ((SegmentAtom) exp).segmentValue() , 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
EvaluateSegmentList(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
return 
EvaluateSegmentsInterleaved(
 exp , exp, 
cframe , env, globals);

 }

/// <summary>
/// Scans the list for the first position where EvaluateAndFlatmap yields results, with S00 naming
/// the span from iseg up to that position. Example: for (p q r) where p fails and q matches, S00
/// first covers nothing, widens to (p), and then the results for q are returned.
/// </summary>
public  Flowable 
EvaluateSegmentsInterleaved(Compound  exp, Compound  iseg, 
Frame  cframe, Environment  env, 
Globals  globals)
 {
 
  // In11 keeps the frame from before S00 was bound, so the deferred promise can rebind the segment
  // at a later position.
  Frame In11 = cframe;Flowable er11 = null;
 
  SegmentAtom segment12 = new SegmentAtom (iseg , exp);
  cframe = cframe.addBinding(new Binding( TyperSymbols.S00,
(Flowable) segment12));
 
  while (exp != Compound.nil) {
 
 
// A non-empty result ends the scan at this position, and the promise keeps exp, iseg and In11 so
// that later positions can still be tried when the combined stream is read further.
if ((er11 = 
EvaluateAndFlatmap(
 exp , 
cframe , env, globals)) != KStream.theEmptyStream)
return 
er11.interleave(
  new GenericPromise(this, 13 , 
exp , iseg , In11 , env , globals )
);


    exp = exp.cdr;
    // The frame holds segment12 itself, so moving its end widens the span bound to S00 without
    // adding another binding.
    segment12.setEnd(exp);
  }
 
return 
EvaluateAndFlatmap(
 exp , 
cframe , env, globals);

 }

/// <summary>
/// Matches the current element with CheckFunctorAndEvaluate and, for each resulting frame,
/// continues with exp.cdr through the internal function. A nil list gives the empty stream, so the
/// call after the loop in EvaluateSegmentsInterleaved yields no results.
/// </summary>
public  Flowable 
EvaluateAndFlatmap(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
  if (exp != Compound.nil) {
 
 
return 
CheckFunctorAndEvaluate(
 exp.car , 
cframe , env, globals).flatmap(
  new GenericInternalFunction(this, 12 , 
exp.cdr , env , globals )
);


  }
 return KStream.theEmptyStream;
 }

public  Flowable 
EvaluateSegmentSequence(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
return 
BindSegmentAtom(
 exp , exp, 
cframe , env, globals);

 }

/// <summary>
/// Binds S01 to everything from exp to the end of the list as one SegmentAtom and returns the
/// extended frame as the match result.
/// </summary>
public  Flowable 
BindSegmentAtom(Compound  exp, Compound  iseg, 
Frame  cframe, Environment  env, 
Globals  globals)
 {
return cframe = cframe.addBinding(new Binding( TyperSymbols.S01,
((Flowable) new SegmentAtom ( exp , Compound.nil) )));
 }

public  Flowable 
CheckFunctorAndEvaluate(Sexp  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null)
return 
MatchEqualityForm(
 ((Compound) exp).cdr , 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

/// <summary>
/// Accepts an Epair argument list of exactly two items whose first equals the value already bound
/// to ModNameInt, then binds TypeWord to the second. For example, with ModNameInt bound to foo,
/// (foo int) binds TypeWord to int and (bar int) fails.
/// </summary>
public  Flowable 
MatchEqualityForm(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
if (exp.Length() == 2)
 if (!cframe.getBinding(TyperSymbols.ModNameInt).firstValue().equalp(exp.car))
  return KStream.theEmptyStream;
 else {
exp = exp.cdr;
cframe = cframe.addBinding(new Binding( TyperSymbols.TypeWord,
   ((Flowable) exp.car)));
exp = exp.cdr;
return cframe ; }

 else 
  return KStream.theEmptyStream;
 }

/// <summary>
/// Matches (Epair ModName (Epair Mapeo (TypeDefinition EnumKeyword . Elems))), peeling off one
/// layer per method and binding ModName, Mapeo and Elems along the way.
/// </summary>
public  Flowable 
CheckFunctorThenMatch(Sexp  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null)
return 
BindGuardArgument(
 ((Compound) exp).cdr , 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
BindGuardArgument(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
  if (exp != Compound.nil) {
 
cframe = cframe.addBinding(new Binding( TyperSymbols.ModName,
   ((Flowable) exp.car)));
   exp = exp.cdr;
  }
  else {
 return KStream.theEmptyStream;
  }
 
  if (exp != Compound.nil && exp.cdr == Compound.nil)
return 
CheckFunctorForNextStep(
 exp.car, 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
CheckFunctorForNextStep(Sexp  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null)
return 
BindPatternArgument(
 ((Compound) exp).cdr , 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
BindPatternArgument(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
  if (exp != Compound.nil) {
 
cframe = cframe.addBinding(new Binding( TyperSymbols.Mapeo,
   ((Flowable) exp.car)));
   exp = exp.cdr;
  }
  else {
 return KStream.theEmptyStream;
  }
 
  if (exp != Compound.nil && exp.cdr == Compound.nil)
return 
CheckFunctorNamedRest(
 exp.car, 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
CheckFunctorNamedRest(Sexp  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.TypeDefinition)) != null)
return 
SkipLeadingSymbol(
 ((Compound) exp).cdr , 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
SkipLeadingSymbol(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
// The first TypeDefinition argument must equal ConstantAtoms.EnumKeyword, and it is dropped
// without being bound.
if (exp != Compound.nil && exp.car.equalp(ConstantAtoms.EnumKeyword))
 exp = exp.cdr;
else {
 
 return KStream.theEmptyStream;
}
return 
BindRemainderSegment(
 exp , exp, 
cframe , env, globals);

 }

/// <summary>
/// Elems receives every element after the keyword, so an empty remainder still matches, with Elems
/// spanning nothing.
/// </summary>
public  Flowable 
BindRemainderSegment(Compound  exp, Compound  iseg, 
Frame  cframe, Environment  env, 
Globals  globals)
 {
return cframe = cframe.addBinding(new Binding( TyperSymbols.Elems,
((Flowable) new SegmentAtom ( exp , Compound.nil) )));
 }

public  Flowable 
EvaluateProgramTop(Environment  env, Globals  globals)
 {
 
// Calls Epair on the value of Classfordef and the result of Gethash(ModName,
// SegmentFirst(Otherhash)), then matches the head of that result against an empty frame.
Sexp head = env.lookupVariable( TyperSymbols.Epair).apply(((Flowable)env.lookupVariable( TyperSymbols.Classfordef).crossCons(((Flowable)env.lookupVariable( TyperSymbols.Gethash).apply(((Flowable)env.lookupVariable( TyperSymbols.ModName).crossCons(((Flowable)env.lookupVariable( TyperSymbols.SegmentFirst).apply(((Flowable)env.lookupVariable( TyperSymbols.Otherhash).crossCons(((Flowable)Compound.nil))), null , globals).crossCons(((Flowable)Compound.nil))))), null , globals).crossCons(((Flowable)Compound.nil))))), null , globals).getHead();Flowable results = null;
Frame emptyframe = PairFrame.nil;
 if ((results = 
MatchFunctorPair(
 head , emptyframe , env , globals)) != KStream.theEmptyStream) {
  env = env.adjoin(((Frame)results.getHead()));
// On a match, the first frame is adjoined so that its bindings are visible, and MapSegment is
// applied to a new RuleClosure over the extended env and to the value of S.
return env.lookupVariable( TyperSymbols.MapSegment).apply(((Flowable)
  new RuleClosure (2, env, globals).crossCons(((Flowable)env.lookupVariable( TyperSymbols.S).crossCons(((Flowable)Compound.nil)))))
, null , globals);
} else {
 
 // With no match, the environment is extended from an empty frame and Segment is called with no
 // arguments.
 results = PairFrame.nil;
 env = env.adjoin(((Frame)results.getHead()));
return env.lookupVariable( TyperSymbols.Segment).apply( Compound.nil, null , globals);
}
 }

/// <summary>
/// Binds X to the sole argument of a one-argument call, and returns the empty stream for zero or
/// several arguments.
/// </summary>
public  Flowable 
BindSingleElement(Compound  exp, 
Environment  env, Globals  globals)
 {
 
Frame cframe = PairFrame.nil;
 
 
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
 
cframe = cframe.addBinding(new Binding( TyperSymbols.X,
   ((Flowable) exp.car)));
return 
cframe;
  }


 return KStream.theEmptyStream;
 }

public  Flowable 
EvaluateBindingsEnv(
 Environment  env, Globals  globals)
 {
return 
EvaluateConditionalBranches(
 env , globals);

 }

/// <summary>
/// Tries MatchPatternHead and then CheckFunctorForBranch on the head of X, and returns
/// Globals.FALSE if neither matches. Either success returns ListStar applied to Name and
/// Segment(X), where Name comes from the matched frame; on the CheckFunctorForBranch path,
/// BindThreeArguments binds it.
/// </summary>
public  Flowable 
EvaluateConditionalBranches(
 Environment  env, Globals  globals)
 {
 
Sexp head = env.lookupVariable( TyperSymbols.X).getHead();
Flowable result = null;
Frame cframe = PairFrame.nil;
 
if ((result = 
MatchPatternHead(
 head , cframe , env , globals)) != KStream.theEmptyStream) {
  env = env.adjoin(((Frame)result.getHead()));
return env.lookupVariable( TyperSymbols.ListStar).apply(((Flowable)env.lookupVariable( TyperSymbols.Name).crossCons(((Flowable)env.lookupVariable( TyperSymbols.Segment).apply(((Flowable)env.lookupVariable( TyperSymbols.X).crossCons(((Flowable)Compound.nil))), null , globals).crossCons(((Flowable)Compound.nil)))))
, null , globals);
}
 else
 if ((result = 
CheckFunctorForBranch(
 head , cframe , env , globals)) != KStream.theEmptyStream) {
  env = env.adjoin(((Frame)result.getHead()));
return env.lookupVariable( TyperSymbols.ListStar).apply(((Flowable)env.lookupVariable( TyperSymbols.Name).crossCons(((Flowable)env.lookupVariable( TyperSymbols.Segment).apply(((Flowable)env.lookupVariable( TyperSymbols.X).crossCons(((Flowable)Compound.nil))), null , globals).crossCons(((Flowable)Compound.nil)))))
, null , globals);
}
 else
return Globals.FALSE;
 }

public  Flowable 
CheckFunctorForBranch(Sexp  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
// Terms headed by AmpersandVbInterfaceProp pass their argument list on, and anything else gives
// the empty stream.
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandVbInterfaceProp)) != null)
return 
EvaluateBranchSegment(
 ((Compound) exp).cdr , 
cframe , env, globals);


 return KStream.theEmptyStream;
 }

public  Flowable 
EvaluateBranchSegment(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
return 
EvaluateBranchSegments(
 exp , exp, 
cframe , env, globals);

 }

/// <summary>
/// Collects a leading run of elements accepted by MatchSegmentHead, binds Renames to that run, and
/// passes the rest to BindThreeArguments. Example: in (r1 r2 pub mods n), if r1 and r2 match and
/// pub does not, Renames spans (r1 r2) and AccessMod gets pub.
/// </summary>
public  Flowable 
EvaluateBranchSegments(Compound  exp, Compound  iseg, 
Frame  cframe, Environment  env, 
Globals  globals)
 {
 
  Flowable result = null;
  // In12 threads the frame through successive MatchSegmentHead calls, starting from the frame as
  // it was before Renames was bound.
  Frame In12 = cframe;
 
  SegmentAtom segment13 = new SegmentAtom (iseg , exp);
  cframe = cframe.addBinding(new Binding( TyperSymbols.Renames,
(Flowable) segment13));
 
  while (exp != Compound.nil) {
 
 
if ((result = 
EvaluateBranchElement(
 exp.car , In12 , env , globals)) != KStream.theEmptyStream) {
    exp = exp.cdr;
    
// With exactly one result the scan continues in place; with several, each frame continues through
// the internal function over the remaining list and this loop stops.
if (result.isSingletonStream())
 In12 = ((Frame) result.getHead());
else {
 
 return result.flatmap(
  new GenericInternalFunction(this, 11 , 
exp , iseg , env , globals )
);
}}
 else {
 
// The first element that fails ends the run, and the remaining list goes to BindThreeArguments
// with cframe, which carries the Renames binding.
return 
BindThreeArguments(
 exp , cframe , env, globals);

 }
    // This step is reached only after a single-frame match, so Renames grows by one element per
    // accepted item.
    segment13.setEnd(exp);
  }
 
return 
BindThreeArguments(
 exp , cframe , env, globals);

 }

public  Flowable 
EvaluateBranchElement(Sexp  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 return 
MatchSegmentHead(
 exp , cframe , env, globals);

 }

/// <summary>
/// Binds AccessMod, Modifiers and Name to the next three elements in that order, and fewer than
/// three elements gives the empty stream. The rest, possibly empty, goes to MatchSegmentStreams as
/// both segment start and current position.
/// </summary>
public  Flowable 
BindThreeArguments(Compound  exp, Frame  cframe, 
Environment  env, Globals  globals)
 {
 
  if (exp != Compound.nil) {
 
cframe = cframe.addBinding(new Binding( TyperSymbols.AccessMod,
   ((Flowable) exp.car)));
   exp = exp.cdr;
  }
  else {
 return KStream.theEmptyStream;
  }
 
  if (exp != Compound.nil) {
 
cframe = cframe.addBinding(new Binding( TyperSymbols.Modifiers,
   ((Flowable) exp.car)));
   exp = exp.cdr;
  }
  else {
 return KStream.theEmptyStream;
  }
 
  if (exp != Compound.nil) {
 
cframe = cframe.addBinding(new Binding( TyperSymbols.Name,
   ((Flowable) exp.car)));
   exp = exp.cdr;
  }
  else {
 return KStream.theEmptyStream;
  }
 

 return 
MatchSegmentStreams(
 exp , exp, 
cframe , env, globals);


 }

}
/************
End of class
************/
}
