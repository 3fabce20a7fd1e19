/*
 * Matches argument lists against patterns and rewrites them into new forms, which it builds by
 * calling functions looked up in the environment, such as PercentDot, PercentId and PercentScope.
 * The constructor's id picks one of four patterns in apply. Each matcher returns either a Frame of
 * bindings or the empty stream, and a successful frame is adjoined to the captured environment
 * before the matching body runs. When a match can yield several frames, the work resumes through
 * call with a numeric label and a state array. Each two-way conditional resumes through ifmethod
 * with a pair of labels. Results are lazy Flowable streams, so several steps force a definition
 * before a later line reads it back.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Closures6
{
/// <summary>
/// Each instance is fixed to one closure id at construction, and that id selects its pattern and
/// body; the environment it closes over is held by the ClosureAtom base.
/// </summary>
[Serializable]
public class SyntaxRulesClosure:ClosureAtom
{
/// <summary>
/// Resumes a conditional once its test has been evaluated: each ifinternalfunction created here
/// carries two labels, and the one it passes in picks the branch. The pairs are 418/417 for
/// comparing LeftSide with CurrentClassRef, 416/415 for the Parents inclusion test, 414/413 for
/// comparing Parent with LeftSide, and 412/411 for IsNull(Parent); any other label returns null.
/// </summary>
public override Flowable ifmethod (int label,Environment env,Globals globals)
{
Flowable rs = null;
switch (label) {
case 417:
rs = EvaluateDefinedTests (env, globals);
break;
case 418:
Flowable dotFunction = env.lookupVariable (WellKnownSymbols.PercentDot);
Flowable idFunction = env.lookupVariable (WellKnownSymbols.PercentId);
Compound thisArgs;
// The one-element list holding the this keyword is built on first use and kept in a shared static
// slot, so later calls reuse the same Compound.
if (SexpLiterals.CachedCompound10 != null)
thisArgs = SexpLiterals.CachedCompound10;
else {
thisArgs = new Compound (
SexpLiterals.ThisKeyword,Compound.nil);
SexpLiterals.CachedCompound10 = thisArgs;
}
// Result is %dot applied to %id(this) and RenameIfNeeded(Y, ContextClassification,
// GetCompleteName(), NoWarning); each crossCons puts an element in front of the list that follows,
// so arguments read left to right in the nesting.
rs = dotFunction.apply (idFunction.apply (thisArgs,null,globals).crossCons (env.lookupVariable (WellKnownSymbols.RenameIfNeeded).apply (env.lookupVariable (WellKnownSymbols.Y).crossCons (env.lookupVariable (WellKnownSymbols.ContextClassification).crossCons (env.lookupVariable (WellKnownSymbols.GetCompleteName).apply (Compound.nil,null,globals).crossCons (env.lookupVariable (WellKnownSymbols.NoWarning).crossCons (Compound.nil)))),null,globals).crossCons (Compound.nil)),null,globals);
break;
case 415:
rs = EmitPrimaryClause (env, globals);
break;
case 416:
Flowable parentDotFunction = env.lookupVariable (WellKnownSymbols.PercentDot);
Flowable parentIdFunction = env.lookupVariable (WellKnownSymbols.PercentId);
Compound baseArgs;
// CachedCompound1 is shared with case 414 and the third branch of ApplyConditionalCore, so all
// three pass the same base-keyword list object.
if (SexpLiterals.CachedCompound1 != null)
baseArgs = SexpLiterals.CachedCompound1;
else {
baseArgs = new Compound (
SexpLiterals.BaseKeyword,Compound.nil);
SexpLiterals.CachedCompound1 = baseArgs;
}
// Builds %dot(%id(base), Arrow(Y)); case 414 has the same shape but passes X to Arrow instead of
// Y.
rs = parentDotFunction.apply (parentIdFunction.apply (baseArgs,null,globals).crossCons (env.lookupVariable (WellKnownSymbols.Arrow).apply (env.lookupVariable (WellKnownSymbols.Y).crossCons (Compound.nil),null,globals).crossCons (Compound.nil)),null,globals);
break;
case 413:
rs = EmitSecondPassOutput (env, globals);
break;
case 414:
Flowable scopeDotFunction = env.lookupVariable (WellKnownSymbols.PercentDot);
Flowable scopeIdFunction = env.lookupVariable (WellKnownSymbols.PercentId);
Compound scopeBaseArgs;
if (SexpLiterals.CachedCompound1 != null)
scopeBaseArgs = SexpLiterals.CachedCompound1;
else {
scopeBaseArgs = new Compound (
SexpLiterals.BaseKeyword,Compound.nil);
SexpLiterals.CachedCompound1 = scopeBaseArgs;
}
rs = scopeDotFunction.apply (scopeIdFunction.apply (scopeBaseArgs,null,globals).crossCons (env.lookupVariable (WellKnownSymbols.Arrow).apply (env.lookupVariable (WellKnownSymbols.X).crossCons (Compound.nil),null,globals).crossCons (Compound.nil)),null,globals);
break;
case 411:
// Result is ConsSegment(Parent, GetParents(Parent)), which puts Parent in front of whatever
// GetParents returns for it.
rs = env.lookupVariable (WellKnownSymbols.ConsSegment).apply (env.lookupVariable (WellKnownSymbols.Parent).crossCons (env.lookupVariable (WellKnownSymbols.GetParents).apply (env.lookupVariable (WellKnownSymbols.Parent).crossCons (Compound.nil),null,globals).crossCons (Compound.nil)),null,globals);
break;
case 412:
// This branch produces an empty Segment() with no arguments, the same result as EmitEmptyResult.
rs = env.lookupVariable (WellKnownSymbols.Segment).apply (Compound.nil,null,globals);
break;
}
return rs;
}
/// <summary>
/// Entry for closure id 3: binds Tl to the first argument and passes the rest to ExpandSegment as
/// both cursor and segment start. For args (t s1 s2), Tl is t and the walk covers (s1 s2). An empty
/// argument list fails at once with the empty stream.
/// </summary>
public Flowable ExpandBody (Compound exp,Environment env,Globals globals)
{
Frame cframe;
cframe = PairFrame.nil;
if ( !object.ReferenceEquals(exp, Compound.nil)) {
cframe = cframe.addBinding (new Binding (WellKnownSymbols.Tl,exp.car));
exp = (Compound) exp.cdr;
} else return KStream.theEmptyStream;
return ExpandSegment (exp,exp,cframe,env,globals);
}
/// <summary>
/// Requires every remaining element to match ExpandForm and binds WithoutMapOpt to a SegmentAtom
/// running from iseg to the cursor. A failing element ends the match with the empty stream, because
/// FinishExpansion then sees a non-nil cursor.
/// </summary>
public Flowable ExpandSegment (Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{
Flowable rs = null;
// Elements are matched against oldframe, while the segment binding goes into cframe; the frame
// returned on success is cframe, the one holding WithoutMapOpt.
Frame oldframe = cframe;
SegmentAtom seg = new SegmentAtom (iseg,exp);
cframe = cframe.addBinding (new Binding (WellKnownSymbols.WithoutMapOpt,seg));
while ( !object.ReferenceEquals(exp, Compound.nil)) {
// A single solution is followed in place by replacing oldframe. Several solutions are handed to
// continuation label 5, which re-enters this method for each frame with the remaining list and the
// original segment start.
if ( !object.ReferenceEquals((rs = ExpandForm (exp.car,oldframe,env,globals)), KStream.theEmptyStream)) {
exp = (Compound) exp.cdr;
if (rs.isSingletonStream ()) oldframe = (Frame) rs.getHead ();
else return rs.flatmap (new GenericInternalFunction (this,5,exp,iseg,env,globals));
} else return FinishExpansion (exp,cframe,env,globals);
// The frame holds this same SegmentAtom object, so moving its end past the consumed element also
// updates what WithoutMapOpt is bound to.
seg.setEnd (exp);
}
return FinishExpansion (exp,cframe,env,globals);
}
/// <summary>
/// An element matches only as a WithoutMapShift form with no arguments; no bindings are added, so
/// success returns the incoming frame unchanged.
/// </summary>
public Flowable ExpandForm (Sexp exp,Frame cframe,Environment env,Globals globals)
{
return MatchFunctorForm (exp,cframe,env,globals);
}
/// <summary>
/// Succeeds, returning the frame, only when the whole list has been consumed.
/// </summary>
public Flowable FinishExpansion (Compound exp,Frame cframe,Environment env,Globals globals)
{
if ( object.ReferenceEquals(exp, Compound.nil)) return cframe;
else return KStream.theEmptyStream;
}
public Flowable MatchFunctorForm (Sexp exp,Frame cframe,Environment env,Globals globals)
{
Sexp aux;
// The cdr of the compound returned by the functor check is treated as the argument list and handed
// to the next matcher.
if ((aux = WfeHelper.wfeFunctorCheckExpression (exp,WellKnownSymbols.WithoutMapShift)) != null) return MatchEmptyArguments (((Compound) aux).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchEmptyArguments (Compound exp,Frame cframe,Environment env,Globals globals)
{
if ( object.ReferenceEquals(exp, Compound.nil)) return cframe;
else return KStream.theEmptyStream;
}
public Flowable ApplyConditional (Environment env,Globals globals)
{
return ApplyConditionalCore (env,globals);
}
/// <summary>
/// Builds a list with ListStar from LeftSide and Name and keeps its first solution. It then tries
/// three patterns in turn; the first to match has its first frame adjoined and decides the output.
/// If none matches, the result is Globals.FALSE.
/// </summary>
public Flowable ApplyConditionalCore (Environment env,Globals globals)
{
Sexp exp = env.lookupVariable (WellKnownSymbols.ListStar).apply (env.lookupVariable (WellKnownSymbols.LeftSide).crossCons (env.lookupVariable (WellKnownSymbols.Name).crossCons (Compound.nil)),null,globals).getHead ();
Flowable aux = null;
Frame cframe;
cframe = PairFrame.nil;
// Order matters here. This pattern, a DollarId form whose tail equals its argument, is a special
// case of the next one, which accepts any non-empty tail. Trying the next one first would make
// this branch unreachable.
if ( !object.ReferenceEquals((aux = MatchPatternList (exp,cframe,env,globals)), KStream.theEmptyStream)) {
env = env.adjoin ((Frame) aux.getHead ());
return EvaluateSecondPass (env,globals);
} else if ( !object.ReferenceEquals((aux = MatchClauseList (exp,cframe,env,globals)), KStream.theEmptyStream)) {
env = env.adjoin ((Frame) aux.getHead ());
// Compares LeftSide with CurrentClassRef and continues at ifmethod label 418 or 417.
return env.lookupVariable (WellKnownSymbols.IsEqual).apply (env.lookupVariable (WellKnownSymbols.LeftSide).crossCons (env.lookupVariable (WellKnownSymbols.CurrentClassRef).crossCons (Compound.nil)),null,globals).flatmap (new ifinternalfunction (418,417,this,env,globals));
} else if ( !object.ReferenceEquals((aux = MatchListForm (exp,cframe,env,globals)), KStream.theEmptyStream)) {
// Third pattern: the head is a DollarParent form with no arguments and the tail is bound to Y. The
// output is %dot(%id(base), Arrow(Y)), the same as ifmethod label 416.
env = env.adjoin ((Frame) aux.getHead ());
Flowable dotFunction = env.lookupVariable (WellKnownSymbols.PercentDot);
Flowable idFunction = env.lookupVariable (WellKnownSymbols.PercentId);
Compound baseArgs;
if (SexpLiterals.CachedCompound1 != null)
baseArgs = SexpLiterals.CachedCompound1;
else {
baseArgs = new Compound (
SexpLiterals.BaseKeyword,Compound.nil);
SexpLiterals.CachedCompound1 = baseArgs;
}
return dotFunction.apply (idFunction.apply (baseArgs,null,globals).crossCons (env.lookupVariable (WellKnownSymbols.Arrow).apply (env.lookupVariable (WellKnownSymbols.Y).crossCons (Compound.nil),null,globals).crossCons (Compound.nil)),null,globals);
} else return Globals.FALSE;
}
public Flowable MatchListForm (Sexp exp,Frame cframe,Environment env,Globals globals)
{
// Only a ListAtom can match; its expanded content is walked as a cons list.
if (exp is ListAtom) return ExpandListItems (((ListAtom) exp).getExpandedListContent (),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ExpandListItems (Compound exp,Frame cframe,Environment env,Globals globals)
{
// Matches the head, and for each frame it yields, continuation label 4 matches the rest of the
// list with MatchTailPattern.
if ( !object.ReferenceEquals(exp, Compound.nil)) return MatchFirstForm (exp.car,cframe,env,globals).flatmap (new GenericInternalFunction (this,4,exp.cdr,env,globals));
else return KStream.theEmptyStream;
}
public Flowable MatchTailPattern (Compound exp,Frame cframe,Environment env,Globals globals)
{
// The tail must be non-empty; after withEndingAtomToKons it is bound whole to Y.
if ( !object.ReferenceEquals(exp, Compound.nil)) return BindTailPattern (exp.withEndingAtomToKons (),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable BindTailPattern (Sexp exp,Frame cframe,Environment env,Globals globals)
{
cframe = cframe.addBinding (new Binding (WellKnownSymbols.Y,exp));
return cframe;
}
public Flowable MatchFirstForm (Sexp exp,Frame cframe,Environment env,Globals globals)
{
Sexp aux;
// The head must be a DollarParent form with no arguments.
if ((aux = WfeHelper.wfeFunctorCheckExpression (exp,WellKnownSymbols.DollarParent)) != null) return MatchEmptyTail (((Compound) aux).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchEmptyTail (Compound exp,Frame cframe,Environment env,Globals globals)
{
if ( object.ReferenceEquals(exp, Compound.nil)) return cframe;
else return KStream.theEmptyStream;
}
/// <summary>
/// Defines Parents as GetParents(CurrentClassRef). The definition is forced so that the lookup on
/// the next line finds it. Then SegmentIncludes(LeftSide, Parents) routes to ifmethod label 416 or
/// 415.
/// </summary>
public Flowable EvaluateDefinedTests (Environment env,Globals globals)
{
env.defineVariable (WellKnownSymbols.Parents,env.lookupVariable (WellKnownSymbols.GetParents).apply (env.lookupVariable (WellKnownSymbols.CurrentClassRef).crossCons (Compound.nil),null,globals)).forceAllSolutions ();
return env.lookupVariable (WellKnownSymbols.SegmentIncludes).apply (env.lookupVariable (WellKnownSymbols.LeftSide).crossCons (env.lookupVariable (WellKnownSymbols.Parents).crossCons (Compound.nil)),null,globals).flatmap (new ifinternalfunction (416,415,this,env,globals));
}
public Flowable EmitPrimaryClause (Environment env,Globals globals)
{
// Queues a warning by calling AddPreStats on the object bound to StatementsControl. PrintWarning
// receives LogmStaticFunctionCall1011 and the string X + Dot + Y + EmptyParens. The call is forced
// because only its effect is used and its result is dropped.
MUtils.the_sexecuting (WellKnownSymbols.AddPreStats,env.lookupVariable (WellKnownSymbols.StatementsControl)).apply (env.lookupVariable (WellKnownSymbols.PrintWarning).apply (env.lookupVariable (WellKnownSymbols.LogmStaticFunctionCall1011).crossCons (env.lookupVariable (WellKnownSymbols.StringAppend).apply (env.lookupVariable (WellKnownSymbols.X).crossCons (SexpLiterals.Dot.crossCons (env.lookupVariable (WellKnownSymbols.Y).crossCons (SexpLiterals.EmptyParens.crossCons (Compound.nil)))),null,globals).crossCons (Compound.nil)),null,globals).crossCons (Compound.nil),null,globals).forceAllSolutions ();
// Returns %dot(%new(%id(X), %param()), RenameIfNeeded(Y, ContextClassification, GetCompleteName(),
// NoWarning)); the second argument is built as in ifmethod label 418.
return env.lookupVariable (WellKnownSymbols.PercentDot).apply (env.lookupVariable (WellKnownSymbols.PercentNew).apply (env.lookupVariable (WellKnownSymbols.PercentId).apply (env.lookupVariable (WellKnownSymbols.X).crossCons (Compound.nil),null,globals).crossCons (env.lookupVariable (WellKnownSymbols.PercentParam).apply (Compound.nil,null,globals).crossCons (Compound.nil)),null,globals).crossCons (env.lookupVariable (WellKnownSymbols.RenameIfNeeded).apply (env.lookupVariable (WellKnownSymbols.Y).crossCons (env.lookupVariable (WellKnownSymbols.ContextClassification).crossCons (env.lookupVariable (WellKnownSymbols.GetCompleteName).apply (Compound.nil,null,globals).crossCons (env.lookupVariable (WellKnownSymbols.NoWarning).crossCons (Compound.nil)))),null,globals).crossCons (Compound.nil)),null,globals);
}
public Flowable MatchClauseList (Sexp exp,Frame cframe,Environment env,Globals globals)
{
// Same shape as MatchPatternList, except the tail is bound to Y instead of being compared with X.
if (exp is ListAtom) return MatchClauseItems (((ListAtom) exp).getExpandedListContent (),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchClauseItems (Compound exp,Frame cframe,Environment env,Globals globals)
{
// Continuation label 3 handles the tail through MatchClauseTail.
if ( !object.ReferenceEquals(exp, Compound.nil)) return MatchClauseHead (exp.car,cframe,env,globals).flatmap (new GenericInternalFunction (this,3,exp.cdr,env,globals));
else return KStream.theEmptyStream;
}
public Flowable MatchClauseTail (Compound exp,Frame cframe,Environment env,Globals globals)
{
if ( !object.ReferenceEquals(exp, Compound.nil)) return BindClauseTail (exp.withEndingAtomToKons (),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable BindClauseTail (Sexp exp,Frame cframe,Environment env,Globals globals)
{
cframe = cframe.addBinding (new Binding (WellKnownSymbols.Y,exp));
return cframe;
}
public Flowable MatchClauseHead (Sexp exp,Frame cframe,Environment env,Globals globals)
{
Sexp aux;
if ((aux = WfeHelper.wfeFunctorCheckExpression (exp,WellKnownSymbols.DollarId)) != null) return MatchSingleValue (((Compound) aux).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchSingleValue (Compound exp,Frame cframe,Environment env,Globals globals)
{
// Requires exactly one argument and binds it to X: (a) binds X to a, while () and (a b) both fail.
if ( !object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil)) {
cframe = cframe.addBinding (new Binding (WellKnownSymbols.X,exp.car));
return cframe;
}
return KStream.theEmptyStream;
}
public Flowable EvaluateSecondPass (Environment env,Globals globals)
{
// Defines Parent as StGetParent applied to the handle that GetHandle returns for CurrentClassRef,
// forced before use. Then IsEqual(Parent, LeftSide) routes to label 414 or 413.
env.defineVariable (WellKnownSymbols.Parent,env.lookupVariable (WellKnownSymbols.StGetParent).apply (MUtils.the_sexecuting (WellKnownSymbols.GetHandle,env.lookupVariable (WellKnownSymbols.CurrentClassRef)).apply (Compound.nil,null,globals).crossCons (Compound.nil),null,globals)).forceAllSolutions ();
return env.lookupVariable (WellKnownSymbols.IsEqual).apply (env.lookupVariable (WellKnownSymbols.Parent).crossCons (env.lookupVariable (WellKnownSymbols.LeftSide).crossCons (Compound.nil)),null,globals).flatmap (new ifinternalfunction (414,413,this,env,globals));
}
public Flowable EmitSecondPassOutput (Environment env,Globals globals)
{
// PrintWarning receives LogmMemberNotSup1000, StaticConstructorLabel and the string X +
// ScopeSeparator + X + EmptyParens, with X used twice; it is forced for its effect only.
MUtils.the_sexecuting (WellKnownSymbols.AddPreStats,env.lookupVariable (WellKnownSymbols.StatementsControl)).apply (env.lookupVariable (WellKnownSymbols.PrintWarning).apply (env.lookupVariable (WellKnownSymbols.LogmMemberNotSup1000).crossCons (SexpLiterals.StaticConstructorLabel.crossCons (env.lookupVariable (WellKnownSymbols.StringAppend).apply (env.lookupVariable (WellKnownSymbols.X).crossCons (SexpLiterals.ScopeSeparator.crossCons (env.lookupVariable (WellKnownSymbols.X).crossCons (SexpLiterals.EmptyParens.crossCons (Compound.nil)))),null,globals).crossCons (Compound.nil))),null,globals).crossCons (Compound.nil),null,globals).forceAllSolutions ();
// Returns %scope(%id(X), X).
return env.lookupVariable (WellKnownSymbols.PercentScope).apply (env.lookupVariable (WellKnownSymbols.PercentId).apply (env.lookupVariable (WellKnownSymbols.X).crossCons (Compound.nil),null,globals).crossCons (env.lookupVariable (WellKnownSymbols.X).crossCons (Compound.nil)),null,globals);
}
public Flowable MatchPatternList (Sexp exp,Frame cframe,Environment env,Globals globals)
{
if (exp is ListAtom) return MatchPatternItems (((ListAtom) exp).getExpandedListContent (),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchPatternItems (Compound exp,Frame cframe,Environment env,Globals globals)
{
// Continuation label 2 checks the tail with MatchPatternTail once the head has bound X.
if ( !object.ReferenceEquals(exp, Compound.nil)) return MatchPatternHead (exp.car,cframe,env,globals).flatmap (new GenericInternalFunction (this,2,exp.cdr,env,globals));
else return KStream.theEmptyStream;
}
public Flowable MatchPatternTail (Compound exp,Frame cframe,Environment env,Globals globals)
{
if ( !object.ReferenceEquals(exp, Compound.nil)) return MatchLiteralTail (exp.withEndingAtomToKons (),cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchLiteralTail (Sexp exp,Frame cframe,Environment env,Globals globals)
{
// After withEndingAtomToKons, the tail must be equalp to the value X got from MatchPatternHead in
// this same frame. No binding is added, so on success the frame is returned unchanged.
if ( !cframe.getBinding (WellKnownSymbols.X).firstValue ().equalp (exp)) return KStream.theEmptyStream;
else return cframe;
}
public Flowable MatchPatternHead (Sexp exp,Frame cframe,Environment env,Globals globals)
{
Sexp aux;
// The head must be a DollarId form with exactly one argument, which BindPatternSingle binds to X.
if ((aux = WfeHelper.wfeFunctorCheckExpression (exp,WellKnownSymbols.DollarId)) != null) return BindPatternSingle (((Compound) aux).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable BindPatternSingle (Compound exp,Frame cframe,Environment env,Globals globals)
{
if ( !object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil)) {
cframe = cframe.addBinding (new Binding (WellKnownSymbols.X,exp.car));
return cframe;
}
return KStream.theEmptyStream;
}
/// <summary>
/// Entry for closure id 2: needs exactly one argument. That argument is bound to Id and must also
/// be a DollarId form with one argument, which is bound to X.
/// </summary>
public Flowable MatchSingleForm (Compound exp,Environment env,Globals globals)
{
Frame cframe;
cframe = PairFrame.nil;
if ( !object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil)) return ExpandSingleForm (exp.car,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable ExpandSingleForm (Sexp exp,Frame cframe,Environment env,Globals globals)
{
Flowable rs = null;
cframe = cframe.addBinding (new Binding (WellKnownSymbols.Id,exp));
rs = cframe;
// Flatmap over the one-frame stream passes it to call label 0, which checks the same exp with
// MatchArgumentsEntry.
return rs.flatmap (new GenericInternalFunction (this,0,exp,env,globals));
}
public Flowable MatchArgumentsEntry (Sexp exp,Frame cframe,Environment env,Globals globals)
{
return MatchArgumentsForm (exp,cframe,env,globals);
}
public Flowable MatchArgumentsForm (Sexp exp,Frame cframe,Environment env,Globals globals)
{
Sexp aux;
if ((aux = WfeHelper.wfeFunctorCheckExpression (exp,WellKnownSymbols.DollarId)) != null) return BindSingleArgument (((Compound) aux).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable BindSingleArgument (Compound exp,Frame cframe,Environment env,Globals globals)
{
// Exactly one argument is accepted and bound to X; any other count fails with the empty stream.
if ( !object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil)) {
cframe = cframe.addBinding (new Binding (WellKnownSymbols.X,exp.car));
return cframe;
}
return KStream.theEmptyStream;
}
public Flowable EvaluateFirstPass (Environment env,Globals globals)
{
// Defines Parent as StGetParent applied to the handle GetHandle returns for Id, forced before use.
// Then IsNull(Parent) routes to label 412 (empty Segment) or 411 (ConsSegment).
env.defineVariable (WellKnownSymbols.Parent,env.lookupVariable (WellKnownSymbols.StGetParent).apply (MUtils.the_sexecuting (WellKnownSymbols.GetHandle,env.lookupVariable (WellKnownSymbols.Id)).apply (Compound.nil,null,globals).crossCons (Compound.nil),null,globals)).forceAllSolutions ();
return env.lookupVariable (WellKnownSymbols.IsNull).apply (env.lookupVariable (WellKnownSymbols.Parent).crossCons (Compound.nil),null,globals).flatmap (new ifinternalfunction (412,411,this,env,globals));
}
/// <summary>
/// Entry for closure id 1: needs exactly one argument that is itself the empty list, so (())
/// matches while () and (a) fail; no bindings are made.
/// </summary>
public Flowable MatchEmptyForm (Compound exp,Environment env,Globals globals)
{
Frame cframe;
cframe = PairFrame.nil;
if ( !object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil) && object.ReferenceEquals(exp.car, Compound.nil)) return cframe;
else return KStream.theEmptyStream;
}
public Flowable EmitEmptyResult (Environment env,Globals globals)
{
return env.lookupVariable (WellKnownSymbols.Segment).apply (Compound.nil,null,globals);
}
/// <summary>
/// Entry for closure id 0: needs exactly one argument that AMHelper.isType accepts as a Scope, and
/// binds it to Sco.
/// </summary>
public Flowable MatchTypedForm (Compound exp,Environment env,Globals globals)
{
Frame cframe;
cframe = PairFrame.nil;
if ( !object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil))
if (AMHelper.isType (WellKnownSymbols.Scope,exp.car,env,globals)) cframe = cframe.addBinding (new Binding (WellKnownSymbols.Sco,exp.car));
else return KStream.theEmptyStream;
else return KStream.theEmptyStream;
return cframe;
}
public Flowable EmitUnitResult (Environment env,Globals globals)
{
// Result is EmptyTag called with no arguments.
return env.lookupVariable (WellKnownSymbols.EmptyTag).apply (Compound.nil,null,globals);
}
/// <summary>
/// Continuation entry. The label picks the step, and state holds the values captured by the
/// GenericInternalFunction constructor in the order they were passed. Labels 1 and 6 take the first
/// solution of arg, adjoin it to the closure's own env, and store it in the shared static
/// InternalFunction.addjoinresult before using it.
/// </summary>
public override Flowable call (int label,Object[] state,Sexp arg)
{
Flowable rs = null;
switch (label) {
case 0:
rs = MatchArgumentsEntry ((Sexp) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
break;
case 1:
InternalFunction.addjoinresult = env.adjoin ((Frame) arg.getHead ());
rs = EvaluateFirstPass (InternalFunction.addjoinresult,(Globals) state[0]);
break;
case 2:
rs = MatchPatternTail ((Compound) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
break;
case 3:
rs = MatchClauseTail ((Compound) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
break;
case 4:
rs = MatchTailPattern ((Compound) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
break;
case 5:
rs = ExpandSegment ((Compound) state[0],(Compound) state[1],(Frame) arg,(Environment) state[2],(Globals) state[3]);
break;
case 6:
InternalFunction.addjoinresult = env.adjoin ((Frame) arg.getHead ());
rs = ApplyConditional (InternalFunction.addjoinresult,(Globals) state[0]);
break;
}
return rs;
}
/// <summary>
/// Selects the pattern and body used by apply; it is set only by the constructor.
/// </summary>
private int closureid = 0;
public SyntaxRulesClosure (int cid,Environment env,Globals globals) : base (env)
{
closureid = cid;
}
/// <summary>
/// Matches args against the pattern chosen by closureid and runs the body in env extended with the
/// bindings. For ids 3 and 2, an exp equal to CallXOperator feeds every frame through continuation
/// 6 or 1; otherwise only the first frame is used. Ids 1 and 0 always use the first frame.
/// </summary>
public override Flowable apply (Compound args,Flowable exp,Globals globals)
{
Flowable rs = null;
Flowable ss = null;
switch (closureid) {
case 3:
ss = ExpandBody (args,env,globals);
if ( !object.ReferenceEquals(ss, KStream.theEmptyStream))
if ( !object.ReferenceEquals(exp, WellKnownSymbols.CallXOperator)) rs = ApplyConditional (env.adjoin ((Frame) ss.getHead ()),globals);
else rs = ss.flatmap (new GenericInternalFunction (this,6,globals));
break;
case 2:
ss = MatchSingleForm (args,env,globals);
if ( !object.ReferenceEquals(ss, KStream.theEmptyStream))
if ( !object.ReferenceEquals(exp, WellKnownSymbols.CallXOperator)) rs = EvaluateFirstPass (env.adjoin ((Frame) ss.getHead ()),globals);
else rs = ss.flatmap (new GenericInternalFunction (this,1,globals));
break;
case 1:
ss = MatchEmptyForm (args,env,globals);
if ( !object.ReferenceEquals(ss, KStream.theEmptyStream)) rs = EmitEmptyResult (env.adjoin ((Frame) ss.getHead ()),globals);
break;
case 0:
ss = MatchTypedForm (args,env,globals);
if ( !object.ReferenceEquals(ss, KStream.theEmptyStream)) rs = EmitUnitResult (env.adjoin ((Frame) ss.getHead ()),globals);
break;
}
// On a failed match: under CallXOperator the result is the empty stream, a symbol exp is returned
// as is, and any other exp raises OutOfTheLanguageException.
if ( object.ReferenceEquals(ss, KStream.theEmptyStream))
if ( object.ReferenceEquals(exp, WellKnownSymbols.CallXOperator)) rs = KStream.theEmptyStream;
else if (exp is SymbolAtom) rs = exp;
else throw new OutOfTheLanguageException (exp);
return rs;
}
}
}
