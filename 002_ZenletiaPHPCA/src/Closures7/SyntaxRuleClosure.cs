/*
 * Defines one closure class holding four rules, chosen by the id given to the constructor. The
 * rules either write a key and value into hash tables, remove keys built from VarName from
 * WorkingSet while rewriting the entry info of the current function or method, add a new variable
 * through AddNewVar, or test whether Sub's class inherits from Super. apply binds the call
 * arguments into a frame with a Bind method; an empty stream there means the arguments did not
 * fit, and a frame is adjoined to the closure's environment before the rule's body runs.
 * Conditional steps hand numbered labels to ifinternalfunction, and those labels are the ones
 * ifmethod dispatches on; the segment matchers hand labels 1 and 2 with state arrays to
 * GenericPromise, and call dispatches on those. Steps share data through environment variables
 * such as FunctionInfo, S0 and S1, and through side effects forced with forceAllSolutions, so the
 * order of those calls matters.
 */
namespace Zenletia.PHPCA.Closures7 {
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;

/// <summary>
/// A closure over its environment whose behavior is chosen by closureid; each body builds argument
/// lists with crossCons and applies functions looked up by PredefinedSymbols in that environment.
/// </summary>
[System.Serializable]
public class SyntaxRuleClosure : ClosureAtom
{

/// <summary>
/// Runs the branch named by label for ifinternalfunction; labels are paired per test, such as 1804
/// and 1803 for the NullP test in ForceAndFinish, and an unknown label falls through and returns
/// null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod (int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;

switch (label)
{
// Branch of the ProcessingClass NullP test that looks the function up as a method of
// ProcessingClass.
case 1803:
  result = DefineAndExpandPair (env, globals);
  break;
case 1804:
  // Other branch of the ProcessingClass test: tests ProcessingFunction with NullP and branches
  // again to 1802 (ExpandSecondBody) or 1801 (DefineResultBinding).
  result = env.lookupVariable (PredefinedSymbols.NullP).apply (env.lookupVariable (PredefinedSymbols.ProcessingFunction).crossCons (Compound.nil), null, globals).flatmap (new ifinternalfunction (1802, 1801, this, env, globals));
  break;
case 1801:
  result = DefineResultBinding (env, globals);
  break;
case 1802:
  result = ExpandSecondBody (env, globals);
  break;
// Branch of the RemoveDeclP test in DefineResultBinding that removes nothing and yields TRUE.
case 1799:
  result = Globals.TRUE;
  break;
case 1800:
  // Removes from WorkingSet the key built by StringAppend from DollarFPrefix, ProcessingFunction,
  // DotString and VarName.
  result = env.lookupVariable (PredefinedSymbols.Remhash).apply (env.lookupVariable (PredefinedSymbols.StringAppend).apply (((Sexp)WellKnownAtoms.DollarFPrefix).crossCons (env.lookupVariable (PredefinedSymbols.ProcessingFunction).crossCons (((Sexp)WellKnownAtoms.DotString).crossCons (env.lookupVariable (PredefinedSymbols.VarName).crossCons (Compound.nil))))
  , null, globals).crossCons (env.lookupVariable (PredefinedSymbols.WorkingSet).crossCons (Compound.nil))
  , null, globals);
  break;
// Labels 1797 and 1798 branch on the boolean produced by the 1795/1796 step in ExpandSexecuting.
case 1797:
  result = Globals.TRUE;
  break;
case 1798:
  result = SwapBindingsAndRun (env, globals);
  break;
// Labels 1795 and 1796 turn the IsGlobalDefined result into a plain TRUE or FALSE that the next
// flatmap in ExpandSexecuting branches on.
case 1795:
  result = Globals.TRUE;
  break;
case 1796:
  result = Globals.FALSE;
  break;
// Branch of the NullP test on Sub: applies InheritsP to the parent class of Sub's class and to
// Super.
case 1793:
  result = env.lookupVariable (PredefinedSymbols.InheritsP).apply (env.lookupVariable (PredefinedSymbols.StGetParentClass).apply (env.lookupVariable (PredefinedSymbols.GetClass).apply (env.lookupVariable (PredefinedSymbols.Sub).crossCons (Compound.nil)
  , null, globals).crossCons (Compound.nil)
  , null, globals).crossCons (env.lookupVariable (PredefinedSymbols.Super).crossCons (Compound.nil))
  , null, globals);
  break;
case 1794:
  result = Globals.FALSE;
  break;
}
// Null here means the label matched no case.
return result;
}

/// <summary>
/// Binds the two arguments of closure 3 as Key and Value; any other count yields the empty stream,
/// which apply treats as a failed match.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;

if (exp.Length () == 2)
{
cframe = cframe.addBinding (new Binding (PredefinedSymbols.Key
, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding (new Binding (PredefinedSymbols.Value
, exp.car));
exp = exp.cdr;
return cframe;
}
else
 return KStream.theEmptyStream;
}

/// <summary>
/// Body of closure 3, run after Key and Value are bound; it applies Puthash twice and returns only
/// the second call's stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandPairBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// First write, forced at once so it happens before the second: Key and Value go into WorkingSet.
env.lookupVariable (PredefinedSymbols.Puthash).apply (env.lookupVariable (PredefinedSymbols.Key).crossCons (env.lookupVariable (PredefinedSymbols.WorkingSet).crossCons (env.lookupVariable (PredefinedSymbols.Value).crossCons (Compound.nil))), null, globals).forceAllSolutions ();
// Second write: the key goes into the cdr of the current table, as returned by GetCurrentTable
// called with no arguments, with the cdr of Value as the value.
return env.lookupVariable (PredefinedSymbols.Puthash).apply (env.lookupVariable (PredefinedSymbols.Key).crossCons (env.lookupVariable (PredefinedSymbols.Cdr).apply (env.lookupVariable (PredefinedSymbols.GetCurrentTable).apply (Compound.nil, null, globals).crossCons (Compound.nil), null, globals).crossCons (env.lookupVariable (PredefinedSymbols.Cdr).apply (env.lookupVariable (PredefinedSymbols.Value).crossCons (Compound.nil), null, globals).crossCons (Compound.nil))), null, globals);
}

/// <summary>
/// Binds exactly two arguments of closure 2 as VarName and RemoveDeclP; any other count yields the
/// empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondPair (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;

if (exp.Length () == 2)
{
cframe = cframe.addBinding (new Binding (PredefinedSymbols.VarName
, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding (new Binding (PredefinedSymbols.RemoveDeclP
, exp.car));
exp = exp.cdr;
return cframe;
}
else
 return KStream.theEmptyStream;
}

/// <summary>
/// Body of closure 2: branches on whether ProcessingClass is null (labels 1804 and 1803), forces
/// every effect, and returns nil whichever branch ran.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForceAndFinish (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
env.lookupVariable (PredefinedSymbols.NullP).apply (env.lookupVariable (PredefinedSymbols.ProcessingClass).crossCons (Compound.nil), null, globals).flatmap (new ifinternalfunction (1804, 1803, this, env, globals)).forceAllSolutions ();
// The branch result is discarded, so callers only see nil.
return Compound.nil;
}

/// <summary>
/// Runs when both ProcessingClass and ProcessingFunction tested null; it deletes VarName's entries
/// at global level.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSecondBody (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Forced first: removes the key built from DollarGPrefix and VarName from WorkingSet.
env.lookupVariable (PredefinedSymbols.Remhash).apply (env.lookupVariable (PredefinedSymbols.StringAppend).apply (((Sexp)WellKnownAtoms.DollarGPrefix).crossCons (env.lookupVariable (PredefinedSymbols.VarName).crossCons (Compound.nil))
, null, globals).crossCons (env.lookupVariable (PredefinedSymbols.WorkingSet).crossCons (Compound.nil))
, null, globals).forceAllSolutions ();
// Then removes VarName itself from the table stored under GlobalsName in WorkingSet; this stream
// is the result.
return env.lookupVariable (PredefinedSymbols.Remhash).apply (env.lookupVariable (PredefinedSymbols.VarName).crossCons (env.lookupVariable (PredefinedSymbols.Gethash).apply (((Sexp)WellKnownAtoms.GlobalsName).crossCons (env.lookupVariable (PredefinedSymbols.WorkingSet).crossCons (Compound.nil))
, null, globals).crossCons (Compound.nil))
, null, globals);
}

/// <summary>
/// Runs when only ProcessingFunction is set: defines FunctionInfo as StGetEntryInfo of
/// GetFunction(ProcessingFunction), rewrites it through FindMatchFrame, then branches on
/// RemoveDeclP.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineResultBinding (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
((Sexp) env.defineVariable(PredefinedSymbols.FunctionInfo , env.lookupVariable (PredefinedSymbols.StGetEntryInfo).apply (env.lookupVariable (PredefinedSymbols.GetFunction).apply (env.lookupVariable (PredefinedSymbols.ProcessingFunction).crossCons (Compound.nil)
, null, globals).crossCons (Compound.nil)
, null, globals))).forceAllSolutions ();
// Has to follow the definition above, because FindMatchFrame reads FunctionInfo from the
// environment.
FindMatchFrame (env, globals).forceAllSolutions ();
// RemoveDeclP is flatmapped directly, so its value picks label 1800 (remove the prefixed key) or
// 1799 (just TRUE).
return env.lookupVariable (PredefinedSymbols.RemoveDeclP).flatmap (new ifinternalfunction (1800, 1799, this, env, globals));
}

/// <summary>
/// Looks for VarName inside FunctionInfo with the pattern chain starting at MatchExpression; on
/// success it splices out the matched element by rewriting FunctionInfo in place, otherwise it
/// returns nil and changes nothing.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FindMatchFrame (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Builds the subject of the match by applying ListStar to VarName and FunctionInfo, so MatchHead's
// first element is VarName.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable (PredefinedSymbols.ListStar).apply (env.lookupVariable (PredefinedSymbols.VarName).crossCons (env.lookupVariable (PredefinedSymbols.FunctionInfo).crossCons (Compound.nil))
, null, globals).getHead ();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;

// The match starts from an empty frame, and every binding it makes (VarName, S0, S1) comes from
// the subject itself.
if ((result = MatchExpression (exp, cframe, env, globals)) != KStream.theEmptyStream)
 {
// Only the first solution's frame is used; later solutions that GenericPromise could produce are
// never pulled.
env = env.adjoin ((Frame) result.getHead ());
// Replaces the cdr of the cdddr of FunctionInfo, which is everything after its fourth element,
// with S0 followed by S1. In the MatchSegmentRest example this tail becomes x v y v z minus the
// first v, that is x y v z.
return env.lookupVariable (PredefinedSymbols.SetCdrBang).apply (env.lookupVariable (PredefinedSymbols.Cdddr).apply (env.lookupVariable (PredefinedSymbols.FunctionInfo).crossCons (Compound.nil)
, null, globals).crossCons (env.lookupVariable (PredefinedSymbols.AppendSegment).apply (env.lookupVariable (PredefinedSymbols.S0).crossCons (env.lookupVariable (PredefinedSymbols.S1).crossCons (Compound.nil))
, null, globals).crossCons (Compound.nil))
, null, globals);
}
else
 {
// No match: FunctionInfo keeps its current value.
result = PairFrame.nil;
return Compound.nil;
}
}

/// <summary>
/// First pattern step: the subject must be a ListAtom, and its expanded content goes on to
/// MatchHead; anything else fails with the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpression (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp is ListAtom)
 return MatchHead (((ListAtom) exp).getExpandedListContent (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

/// <summary>
/// Binds the first element to VarName and requires a non-empty rest, which is handed on as a single
/// expression after withEndingAtomToKons.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp != Compound.nil)
 {
cframe = cframe.addBinding (new Binding (PredefinedSymbols.VarName
, exp.car));
exp = exp.cdr;
}
else
 return KStream.theEmptyStream;

// A one-element list fails here, so a subject holding only VarName never matches.
if (exp != Compound.nil)
 return MatchTail (exp.withEndingAtomToKons (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTail (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Forwards unchanged to MatchListTail.
return MatchListTail (exp, cframe, env, globals);
}

/// <summary>
/// The rest must itself be a ListAtom; its expanded content is what SkipFourElements walks.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListTail (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp is ListAtom)
 return SkipFourElements (((ListAtom) exp).getExpandedListContent (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

/// <summary>
/// Requires at least five elements: the first four are skipped unbound, and the tail from the fifth
/// on continues the match. For example, a b c d x passes x, while a b c d fails at the fifth check.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SkipFourElements (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp != Compound.nil)
 exp = exp.cdr;
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 exp = exp.cdr;
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 exp = exp.cdr;
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 exp = exp.cdr;
else
 return KStream.theEmptyStream;

// The tail from the fifth element is converted with withEndingAtomToKons and must come out as a
// SegmentAtom for MatchSegment to go on.
if (exp != Compound.nil)
 return MatchAfterSkip (exp.withEndingAtomToKons (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAfterSkip (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Forwards unchanged to MatchSegment.
return MatchSegment (exp, cframe, env, globals);
}

/// <summary>
/// Only a SegmentAtom continues; its segmentValue is the list that is scanned for VarName.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp is SegmentAtom)
 return MatchSegmentItems (((SegmentAtom) exp).segmentValue (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentItems (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Starts the scan at the head of the segment, with the segment start and the scan position equal.
return MatchSegmentRest (exp, exp, cframe, env, globals);
}

/// <summary>
/// Scans the segment for an element equal to VarName, binding S0 to the elements before it and S1
/// to those after it, and yields one solution per occurrence through backtracking.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// Keeps the frame without S0 so that a resumed scan can bind a fresh S0.
Zenletia.Kablok.Runtime.evaluator.environments.Frame refcframe = cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
// S0 runs from iseg up to the scan position, so it starts empty and grows as exp advances.
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom iseglistmatch = new SegmentAtom (iseg, exp);
cframe = cframe.addBinding (new Binding (PredefinedSymbols.S0
, iseglistmatch));
// setEnd changes the SegmentAtom already bound in cframe, so S0 always ends at the current
// position. A new atom is made on each call, so a frame returned earlier keeps its own end.
for ( ;
exp != Compound.nil;
 exp = exp.cdr, iseglistmatch.setEnd (exp))
{

// On a hit, the frame is returned interleaved with a promise that resumes at exp.cdr with the same
// iseg. For segment x v y v z and VarName v, the first solution is S0 = x and S1 = y v z, and the
// resumed scan gives S0 = x v y and S1 = z.
if ((result = MatchLeadingSymbol (exp, cframe, env, globals)) != KStream.theEmptyStream)
 return result.interleave (new GenericPromise (this, 2, new object[] { exp, iseg, refcframe, env, globals }));
}

// Reached with exp equal to nil, which MatchLeadingSymbol always rejects, so this yields the empty
// stream.
return MatchLeadingSymbol (exp, cframe, env, globals);
}

/// <summary>
/// Succeeds only when exp is non-empty and its first element is equalp to the value bound to
/// VarName in this frame; it then passes on what follows that element.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLeadingSymbol (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp != Compound.nil && cframe.getBinding (PredefinedSymbols.VarName).firstValue().equalp (exp.car))
 exp = exp.cdr;
else
 return KStream.theEmptyStream;
// The same list is passed as both position and segment start, and BindSegmentRemainder uses only
// the first.
return BindSegmentRemainder (exp, exp, cframe, env, globals);
}

/// <summary>
/// Binds S1 to everything from exp to the end of the list and returns the finished frame as the
/// solution.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRemainder (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
cframe = cframe.addBinding (new Binding (PredefinedSymbols.S1, new SegmentAtom (exp, Compound.nil)));
return cframe;
}

/// <summary>
/// Method branch: defines FunctionInfo from the entry info of ProcessingFunction as found in
/// ProcessingClass, rewrites it through ResolveMatchedFrame, then removes the class-qualified key.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndExpandPair (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
((Sexp) env.defineVariable(PredefinedSymbols.FunctionInfo , env.lookupVariable (PredefinedSymbols.StGetEntryInfo).apply (env.lookupVariable (PredefinedSymbols.GetMethodInClass).apply (env.lookupVariable (PredefinedSymbols.ProcessingClass).crossCons (env.lookupVariable (PredefinedSymbols.ProcessingFunction).crossCons (Compound.nil))
, null, globals).crossCons (Compound.nil)
, null, globals))).forceAllSolutions ();
// Has to come after the definition, since ResolveMatchedFrame reads FunctionInfo.
ResolveMatchedFrame (env, globals).forceAllSolutions ();
// Removes from WorkingSet the key built from DollarCPrefix, ProcessingClass, DotString,
// ProcessingFunction, DotString and VarName; unlike the function branch, this step does not depend
// on RemoveDeclP.
return env.lookupVariable (PredefinedSymbols.Remhash).apply (env.lookupVariable (PredefinedSymbols.StringAppend).apply (((Sexp)WellKnownAtoms.DollarCPrefix).crossCons (env.lookupVariable (PredefinedSymbols.ProcessingClass).crossCons (((Sexp)WellKnownAtoms.DotString).crossCons (env.lookupVariable (PredefinedSymbols.ProcessingFunction).crossCons (((Sexp)WellKnownAtoms.DotString).crossCons (env.lookupVariable (PredefinedSymbols.VarName).crossCons (Compound.nil))))))
, null, globals).crossCons (env.lookupVariable (PredefinedSymbols.WorkingSet).crossCons (Compound.nil))
, null, globals);
}

/// <summary>
/// Same match and splice as FindMatchFrame, but it runs through the MatchSexpCollect chain, whose
/// promises use label 1 instead of 2.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveMatchedFrame (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable (PredefinedSymbols.ListStar).apply (env.lookupVariable (PredefinedSymbols.VarName).crossCons (env.lookupVariable (PredefinedSymbols.FunctionInfo).crossCons (Compound.nil))
, null, globals).getHead ();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;

// Matching starts from an empty frame against ListStar of VarName and FunctionInfo.
if ((result = MatchSexpCollect (exp, cframe, env, globals)) != KStream.theEmptyStream)
 {
env = env.adjoin ((Frame) result.getHead ());
// Only the first solution is used; the tail after the fourth element of FunctionInfo becomes S0
// followed by S1.
return env.lookupVariable (PredefinedSymbols.SetCdrBang).apply (env.lookupVariable (PredefinedSymbols.Cdddr).apply (env.lookupVariable (PredefinedSymbols.FunctionInfo).crossCons (Compound.nil)
, null, globals).crossCons (env.lookupVariable (PredefinedSymbols.AppendSegment).apply (env.lookupVariable (PredefinedSymbols.S0).crossCons (env.lookupVariable (PredefinedSymbols.S1).crossCons (Compound.nil))
, null, globals).crossCons (Compound.nil))
, null, globals);
}
else
 {
// With no occurrence of VarName, the method branch leaves FunctionInfo unchanged.
result = PairFrame.nil;
return Compound.nil;
}
}

/// <summary>
/// First step of the second chain, the same as MatchExpression: the subject must be a ListAtom.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSexpCollect (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp is ListAtom)
 return MatchFirstTwo (((ListAtom) exp).getExpandedListContent (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

/// <summary>
/// Binds the head to VarName and requires a non-empty rest, as MatchHead does.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstTwo (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp != Compound.nil)
 {
cframe = cframe.addBinding (new Binding (PredefinedSymbols.VarName
, exp.car));
exp = exp.cdr;
}
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 return MatchRestTail (exp.withEndingAtomToKons (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestTail (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return MatchListPart (exp, cframe, env, globals);
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListPart (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

// The rest must be a ListAtom before its elements are skipped.
if (exp is ListAtom)
 return SkipFourAndMatch (((ListAtom) exp).getExpandedListContent (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

/// <summary>
/// Skips four elements and requires a fifth, as SkipFourElements does; the tail must then be a
/// SegmentAtom.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SkipFourAndMatch (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp != Compound.nil)
 exp = exp.cdr;
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 exp = exp.cdr;
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 exp = exp.cdr;
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 exp = exp.cdr;
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 return MatchTailSegment (exp.withEndingAtomToKons (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailSegment (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return MatchSegmentAtomPart (exp, cframe, env, globals);
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAtomPart (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

// Only a SegmentAtom's segmentValue is scanned.
if (exp is SegmentAtom)
 return MatchSegmentValue (((SegmentAtom) exp).segmentValue (), cframe, env, globals);
else
 return KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentValue (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return MatchSegmentSequence (exp, exp, cframe, env, globals);
}

/// <summary>
/// Same scan as MatchSegmentRest: S0 holds the elements before each occurrence of VarName and S1
/// those after it.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequence (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame refcframe = cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom iseglistmatch = new SegmentAtom (iseg, exp);
cframe = cframe.addBinding (new Binding (PredefinedSymbols.S0
, iseglistmatch));
// Advancing exp and then calling setEnd keeps the bound S0 ending at the element being tested.
for ( ;
exp != Compound.nil;
 exp = exp.cdr, iseglistmatch.setEnd (exp))
{

// On a hit, the promise with label 1 makes call resume at the next element, using the frame from
// before S0 was bound.
if ((result = MatchSymbolHead (exp, cframe, env, globals)) != KStream.theEmptyStream)
 return result.interleave (new GenericPromise (this, 1, new object[] { exp, iseg, refcframe, env, globals }));
}

// exp is nil at this point, so MatchSymbolHead fails and the scan ends with the empty stream.
return MatchSymbolHead (exp, cframe, env, globals);
}

/// <summary>
/// Requires a first element that is equalp to the VarName bound in this frame, then binds S1
/// through BindRemainderSegment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSymbolHead (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{

if (exp != Compound.nil && cframe.getBinding (PredefinedSymbols.VarName).firstValue().equalp (exp.car))
 exp = exp.cdr;
else
 return KStream.theEmptyStream;
return BindRemainderSegment (exp, exp, cframe, env, globals);
}

/// <summary>
/// Binds S1 to the rest of the list after the matched element.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainderSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
cframe = cframe.addBinding (new Binding (PredefinedSymbols.S1, new SegmentAtom (exp, Compound.nil)));
return cframe;
}

/// <summary>
/// Binds the first argument to VarName and the second to Type, and collects any further arguments
/// into Modif; fewer than two arguments yield the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoSymbols (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;

if (exp != Compound.nil)
 {
cframe = cframe.addBinding (new Binding (PredefinedSymbols.VarName
, exp.car));
exp = exp.cdr;
}
else
 return KStream.theEmptyStream;

if (exp != Compound.nil)
 {
cframe = cframe.addBinding (new Binding (PredefinedSymbols.Type
, exp.car));
exp = exp.cdr;
}
else
 return KStream.theEmptyStream;
// The rest may be empty, in which case Modif is an empty segment.
return BindRestSegment (exp, exp, cframe, env, globals);
}

/// <summary>
/// Modif is a SegmentAtom from exp to the end of the list, so SwapBindingsAndRun can splice it into
/// an argument list.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
cframe = cframe.addBinding (new Binding (PredefinedSymbols.Modif, new SegmentAtom (exp, Compound.nil)));
return cframe;
}

/// <summary>
/// Body of closure 1: asks IsGlobalDefined, through the_sexecuting on StarSt, about VarName, then
/// branches twice to decide whether SwapBindingsAndRun adds the variable or TRUE is returned.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSexecuting (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The first flatmap maps the test result onto TRUE or FALSE (labels 1795 and 1796), and the second
// flatmap branches on that boolean to 1797 or 1798.
return MUtils.the_sexecuting (PredefinedSymbols.IsGlobalDefined, env.lookupVariable (PredefinedSymbols.StarSt)).apply (env.lookupVariable (PredefinedSymbols.VarName).crossCons (Compound.nil)
, null, globals).flatmap (new ifinternalfunction (1796, 1795, this, env, globals)).flatmap (new ifinternalfunction (1798, 1797, this, env, globals));
}

/// <summary>
/// Runs AddNewVar with ProcessingClass and ProcessingFunction cleared, then puts their saved values
/// back; the restore step is what it returns.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SwapBindingsAndRun (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
((Sexp) env.defineVariable(PredefinedSymbols.TmpProcessingClass , env.lookupVariable (PredefinedSymbols.ProcessingClass))).forceAllSolutions ();
((Sexp) env.defineVariable(PredefinedSymbols.TmpProcessingFunction , env.lookupVariable (PredefinedSymbols.ProcessingFunction))).forceAllSolutions ();
// Both are set to nil only after the Tmp copies exist, since clearing them first would lose the
// values to restore.
env.setVariable (PredefinedSymbols.ProcessingClass, Compound.nil).forceAllSolutions ();
env.setVariable (PredefinedSymbols.ProcessingFunction, Compound.nil).forceAllSolutions ();
// Calls AddNewVar with VarName, Type and the Modif elements spliced in by crossAppend; for Modif a
// b the argument list is VarName Type a b.
MUtils.the_sexecuting (PredefinedSymbols.AddNewVar, env.lookupVariable (PredefinedSymbols.StarSt)).apply (env.lookupVariable (PredefinedSymbols.VarName).crossCons (env.lookupVariable (PredefinedSymbols.Type).crossCons (env.lookupVariable (PredefinedSymbols.Modif).crossAppend (Compound.nil)))
, null, globals).forceAllSolutions ();
// Restores in the same order they were cleared; the second setVariable is returned unforced.
env.setVariable (PredefinedSymbols.ProcessingClass, env.lookupVariable (PredefinedSymbols.TmpProcessingClass)).forceAllSolutions ();
return env.setVariable (PredefinedSymbols.ProcessingFunction, env.lookupVariable (PredefinedSymbols.TmpProcessingFunction));
}

/// <summary>
/// Binds exactly two arguments of closure 0 as Sub and Super; any other count yields the empty
/// stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoParams (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = PairFrame.nil;

if (exp.Length () == 2)
{
cframe = cframe.addBinding (new Binding (PredefinedSymbols.Sub
, exp.car));
exp = exp.cdr;
cframe = cframe.addBinding (new Binding (PredefinedSymbols.Super
, exp.car));
exp = exp.cdr;
return cframe;
}
else
 return KStream.theEmptyStream;
}

/// <summary>
/// Body of closure 0: tests Sub with NullP and branches to label 1794 (FALSE) or 1793 (the
/// InheritsP check).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFlatmapRule (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return env.lookupVariable (PredefinedSymbols.NullP).apply (env.lookupVariable (PredefinedSymbols.Sub).crossCons (Compound.nil), null, globals).flatmap (new ifinternalfunction (1794, 1793, this, env, globals));
}

/// <summary>
/// Continuation entry for GenericInternalFunction and GenericPromise: label 0 finishes closure 1 on
/// its CallXOperator path, and labels 1 and 2 resume the two segment scans from the element after a
/// hit.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;

switch (label)
 {
case 0:
 // Adjoins the frame from BindTwoSymbols to the closure's own environment, keeping it in the
 // static InternalFunction.addjoinresult before it is used; the globals come from state[0].
 InternalFunction.addjoinresult = env.adjoin ((Frame) arg.getHead ());
return ExpandSexecuting (InternalFunction.addjoinresult, (Globals) state [0]);
case 1:
 // state holds exp, iseg, the frame from before S0 was bound, env and globals, in that order, as
 // packed at the promise's creation; the scan restarts at exp.cdr with the same segment start.
 return MatchSegmentSequence (((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state [0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state [1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state [2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state [3], (Zenletia.Kablok.Runtime.evaluator.Globals) state [4]);
case 2:
 return MatchSegmentRest (((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state [0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state [1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state [2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state [3], (Zenletia.Kablok.Runtime.evaluator.Globals) state [4]);
 }

// Labels other than 0, 1 and 2 return null.
return result;
}

/// <summary>
/// Selects which of the four rules apply runs; it is set only by the constructor.
/// </summary>
private int closureid = 0;
/// <summary>
/// globals is accepted but not stored; apply and the continuations get it from their own arguments
/// or state.
/// </summary>
public SyntaxRuleClosure (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env)
{
closureid = cid;
}

/// <summary>
/// Binds args for the rule chosen by closureid, then runs its body in the closure's environment
/// extended with that frame. When the binding fails, exp decides the outcome: the empty stream, exp
/// itself, or an exception.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable argsdispatch = null;

switch (closureid)
 {
// Closure 3: exactly two arguments, then the two Puthash writes.
case 3:
 argsdispatch = BindPairArgs (args, env, globals);
if (argsdispatch != KStream.theEmptyStream)
 result = ExpandPairBody (env.adjoin ((Frame) argsdispatch.getHead ()), globals);
break;
// Closure 2: exactly two arguments, then the removal logic, which always returns nil.
case 2:
 argsdispatch = BindSecondPair (args, env, globals);
if (argsdispatch != KStream.theEmptyStream)
 result = ForceAndFinish (env.adjoin ((Frame) argsdispatch.getHead ()), globals);
break;
// Closure 1: two or more arguments.
case 1:
 argsdispatch = BindTwoSymbols (args, env, globals);
if (argsdispatch != KStream.theEmptyStream)
 if (exp != PredefinedSymbols.CallXOperator)
 result = ExpandSexecuting (env.adjoin ((Frame) argsdispatch.getHead ()), globals);
else
 result = argsdispatch.flatmap (new GenericInternalFunction (this, 0, new object[] { globals }));
break;
// Closure 0: exactly two arguments, then the inheritance test.
case 0:
 argsdispatch = BindTwoParams (args, env, globals);
if (argsdispatch != KStream.theEmptyStream)
 result = ExpandFlatmapRule (env.adjoin ((Frame) argsdispatch.getHead ()), globals);
break;
 }

// Also true for the bound frame of an unknown closureid? No: for an unknown closureid,
// argsdispatch stays null, this test is false, and apply returns null.
if (argsdispatch == KStream.theEmptyStream)
 if (exp == PredefinedSymbols.CallXOperator)
 result = KStream.theEmptyStream;
 else if (exp is SymbolAtom)
 result = exp;
 else
 throw new OutOfTheLanguageException (exp);
return result;
}
}
}
