/*
 * Implements a pattern-matching closure: apply picks one of four rule sets by closure id, matches
 * the argument list into a frame of bindings, and evaluates a rule body in the closure environment
 * extended with that frame. Rule bodies build strings by calling functions looked up in the
 * environment, such as StringAppend, GetTypeInfo and ParamListToString. Other matches are explored
 * through streams. Interleave with a promise and flatmap with internal functions re-enter this
 * object through call, using integer labels, while conditional branches re-enter through ifmethod.
 * When no pattern matches, the result depends on the operator passed to apply.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.uops;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Nfuipe_Efdmbsbujpo_Gvodujpot_mtq;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Nfuipe_Efdmbsbujpo_Gvodujpot_mtq{ 
/// <summary>
/// Each instance serves one rule set chosen by closureid; call and ifmethod act as label-indexed
/// continuations for the stream helpers created below.
/// </summary>
[Serializable]
public class SyntaxClosure:ClosureAtom {

/// <summary>
/// Supplies the branch values for ifinternalfunction objects built in this class. Labels 2433 and
/// 2434 give the comma and empty-string constants used by ExpandTemplateForm. Label 2431 returns
/// the TypeInfo variable defined in ExpandSegmentRule, and 2432 falls back to ResolveSegmentRule.
/// Unknown labels yield null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals)
{
Flowable res = null;

switch(label) {
case 2433:
res = Constants.Comma;
break;
case 2434:
res = Constants.EmptyString;
break;
case 2431:
res = env.lookupVariable(ParamSymbols.TypeInfo);
break;
case 2432:
res = ResolveSegmentRule(env, globals);
break;
}

return res;
}

/// <summary>
/// Rule set 3 pattern: exactly two arguments, bound in order to CompleteName and Ref; any other
/// length gives the empty stream, which apply treats as no match.
/// </summary>
public Flowable ExtractPairBindings(Compound exp, Environment env, Globals globals)
{
Frame a_cframe = PairFrame.nil;

if(exp.Length() == 2) {
a_cframe = a_cframe.addBinding(new Binding(ParamSymbols.CompleteName, (Flowable)exp.car));
exp = exp.cdr;
a_cframe = a_cframe.addBinding(new Binding(ParamSymbols.Ref, (Flowable)exp.car));
exp = exp.cdr;
return a_cframe;
}
else return KStream.theEmptyStream;
}

/// <summary>
/// Binds CompleteNameWithAllInfo in env to the dispatch result and calls forceAllSolutions on it
/// before reading it back, so the returned value is the one stored in the environment.
/// </summary>
public Flowable EvalDefinition(Environment env, Globals globals)
{
((Sexp)env.defineVariable(ParamSymbols.CompleteNameWithAllInfo, DispatchSpecialForm(env, globals))).forceAllSolutions();
return env.lookupVariable(ParamSymbols.CompleteNameWithAllInfo);
}

/// <summary>
/// Classifies the Ref argument and tries three cases in order, the first non-empty match winning. A
/// constructor or method name keyword, or the type name keyword, returns CompleteName unchanged;
/// otherwise the classification is bound as FieldKeyword and FieldSuffix is appended to
/// CompleteName.
/// </summary>
public Flowable DispatchSpecialForm(Environment env, Globals globals)
{
// Only the head of the ContextClassification result is used, so later solutions of that stream are
// ignored.
Sexp the_sdim = MUtils.the_sexecuting(ParamSymbols.ContextClassification, env.lookupVariable(ParamSymbols.Ref)).getHead();

Flowable tmpres = null;
Frame cframe = PairFrame.nil;

// Each branch adjoins only the first frame of the match stream.
if((tmpres = InterleaveMatches(the_sdim, cframe, env, globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)tmpres.getHead());
return env.lookupVariable(ParamSymbols.CompleteName);
}
else if((tmpres = MatchElseKeyword(the_sdim, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)tmpres.getHead());
return env.lookupVariable(ParamSymbols.CompleteName);
}
else if((tmpres = BindExpressionFrame(the_sdim, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)tmpres.getHead());
return env.lookupVariable(ParamSymbols.StringAppend).apply(env.lookupVariable(ParamSymbols.CompleteName).crossCons(((Sexp)Constants.FieldSuffix).crossCons(Compound.nil)), null, globals);
}
else return Globals.FALSE;
}

/// <summary>
/// Adds the binding with no test, so this case catches whatever the two keyword matches reject.
/// </summary>
public Flowable BindExpressionFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.FieldKeyword, (Flowable)expr));
return cframe;
}

/// <summary>
/// Succeeds, returning the frame unchanged, when the expression equals TypeName either directly or
/// as the inner expression of a typed expression. MatchLiteralKeyword and MatchSecondKeyword apply
/// the same two-step test to other keywords.
/// </summary>
public Flowable MatchElseKeyword(Sexp expr, Frame cframe, Environment env, Globals globals)
{
if(!expr.equalp(ParamSymbols.TypeName))
if(!expr.typedExpressionp() || !expr.getExpression().equalp(ParamSymbols.TypeName)) return KStream.theEmptyStream;
return cframe;
}

/// <summary>
/// Matches ConstructorName eagerly and MethodName lazily. The promise with label 4 re-enters call,
/// which runs MatchLiteralKeyword on the saved expression and the original frame, and interleave
/// merges both result streams.
/// </summary>
public Flowable InterleaveMatches(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Frame pexp_cframe = cframe;
Flowable tmpres = null;

tmpres = MatchSecondKeyword(exp, cframe, env, globals);
return tmpres.interleave(new GenericPromise(this, 4,new object[] {exp,pexp_cframe,env,globals}));
}

public Flowable MatchLiteralKeyword(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if(!exp.equalp(ParamSymbols.MethodName))
if(!exp.typedExpressionp() || !exp.getExpression().equalp(ParamSymbols.MethodName)) return KStream.theEmptyStream;
return cframe;
}

public Flowable MatchSecondKeyword(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if(!exp.equalp(ParamSymbols.ConstructorName))
if(!exp.typedExpressionp() || !exp.getExpression().equalp(ParamSymbols.ConstructorName)) return KStream.theEmptyStream;
return cframe;
}
/// <summary>
/// Rule set 2 pattern: exactly two arguments, the first an empty SegmentAtom. The second is bound
/// as StringTemp, which LookupSegmentValue returns as the result.
/// </summary>
public Flowable MatchSingleSegment(Compound exp, Environment env, Globals globals)
{
Frame a_cframe = PairFrame.nil;

if(exp.Length() == 2) {
if(!(exp.car is SegmentAtom) || !((SegmentAtom)exp.car).isEmpty()) return KStream.theEmptyStream;
exp = exp.cdr;
a_cframe = a_cframe.addBinding(new Binding(ParamSymbols.StringTemp, (Flowable)exp.car));
exp = exp.cdr;
return a_cframe;
}
else return KStream.theEmptyStream;
}

public Flowable LookupSegmentValue(Environment env, Globals globals)
{
return env.lookupVariable(ParamSymbols.StringTemp);
}

/// <summary>
/// Rule set 1 pattern: the first argument must be a non-empty segment, split into FirstParam and a
/// RestParams segment. For each resulting frame, the label 2 continuation requires exactly one
/// remaining argument, bound as StringTemp. For example, arguments (segment(a b c), x) give
/// FirstParam=a, RestParams=segment(b c) and StringTemp=x. An empty argument list fails at once.
/// </summary>
public Flowable MatchSequence(Compound exp, Environment env, Globals globals)
{
Frame a_cframe = PairFrame.nil;

if(exp != Compound.nil)
{
Flowable arg0_res = MatchSegmentAtom(exp.car, a_cframe, env, globals);
return arg0_res.flatmap(new GenericInternalFunction(this, 2,new object[] {exp.cdr,env,globals}));
}
else return KStream.theEmptyStream;
}

public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.StringTemp, (Flowable)exp.car));
return cframe;
}
else return KStream.theEmptyStream;
}

/// <summary>
/// Non-segment arguments fail; a segment is matched by its element list.
/// </summary>
public Flowable MatchSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if(exp is SegmentAtom)
return MatchHeadSegment(((Sexp)(SegmentAtom)exp).segmentValue(), cframe, env, globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// An empty segment fails, so at least one element must be present.
/// </summary>
public Flowable MatchHeadSegment(Compound exp, Frame cframe, Environment env, Globals globals)
{
if(exp != Compound.nil)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.FirstParam, (Flowable)exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
return BindRestSegment(exp, exp, cframe, env, globals);
}

/// <summary>
/// Wraps the remaining elements, possibly none, in a new SegmentAtom so the body can test them and
/// pass them on as a segment.
/// </summary>
public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.RestParams, (Flowable)new SegmentAtom(exp, Compound.nil)));
return cframe;
}

/// <summary>
/// Passes two values to ParamListToString. The first is the RestParams segment. The second is the
/// concatenation of StringTemp, the type info of FirstParam and a separator chosen by
/// EmptySegmentPredicate on RestParams. The separator comes from ifmethod labels 2433 (comma) or
/// 2434 (empty string).
/// </summary>
public Flowable ExpandTemplateForm(Environment env, Globals globals)
{
return env.lookupVariable(ParamSymbols.ParamListToString).apply(env.lookupVariable(ParamSymbols.RestParams).crossCons(env.lookupVariable(ParamSymbols.StringAppend).apply(env.lookupVariable(ParamSymbols.StringTemp).crossCons(env.lookupVariable(ParamSymbols.GetParamTypeInfo).apply(env.lookupVariable(ParamSymbols.FirstParam).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(ParamSymbols.EmptySegmentPredicate).apply(env.lookupVariable(ParamSymbols.RestParams).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(2434,2433, this, env, globals)).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil)), null, globals);
}

/// <summary>
/// Rule set 0 pattern: exactly one argument, which must be a ParamMarker functor expression.
/// </summary>
public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
{
Frame a_cframe = PairFrame.nil;

if(exp != Compound.nil && exp.cdr == Compound.nil)
return MatchFunctorExpression(exp.car, a_cframe, env, globals);
else return KStream.theEmptyStream;
}

public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, ParamSymbols.ParamMarker)) != null)
return MatchFunctorArguments(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// The functor needs at least two arguments, bound as ParamType and VarName; any further ones go
/// into the OptionalDims segment. For example, arguments (int, x, 2) bind ParamType=int, VarName=x
/// and OptionalDims=segment(2). With one argument the match fails.
/// </summary>
public Flowable MatchFunctorArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{
if(exp != Compound.nil)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.ParamType, (Flowable)exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
if(exp != Compound.nil)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.VarName, (Flowable)exp.car));
exp = exp.cdr;
}
else return KStream.theEmptyStream;
return BindArgumentSegment(exp, exp, cframe, env, globals);
}

public Flowable BindArgumentSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.OptionalDims, (Flowable)new SegmentAtom(exp, Compound.nil)));
return cframe;
}

public Flowable ExpandFunctorCall(Environment env, Globals globals)
{
return ExpandFunctorBody(env, globals);
}

/// <summary>
/// Rebuilds the ParamMarker term from the matched parts, wraps it in a one-element list and binds
/// it as TheParam before resolving it.
/// </summary>
public Flowable ExpandFunctorBody(Environment env, Globals globals)
{
Flowable tmpres = env.lookupVariable(ParamSymbols.ParamMarker).apply(env.lookupVariable(ParamSymbols.ParamType).crossCons(env.lookupVariable(ParamSymbols.VarName).crossCons(env.lookupVariable(ParamSymbols.OptionalDims).crossAppend(Compound.nil))), null, globals).crossCons(Compound.nil);
Flowable tmpval = MatchSingleBinding((Compound)tmpres.getHead(), env, globals);

// Raised when the rebuilt head is not a one-element list, with LetKeyword as the exception
// payload.
if(KStream.theEmptyStream == tmpval) throw new OutOfTheLanguageException(Constants.LetKeyword);

// A single solution is resolved directly; otherwise each solution is rebound and resolved through
// the label 0 continuation in call.
if(tmpres.isSingletonStream()) return ExpandSingleton(env.adjoin((Frame)tmpval.getHead()), globals);
else
{
return tmpres.flatmap(new GenericInternalFunction(this, 0,new object[] {env, globals}));
}
}

public Flowable ExpandSingleton(Environment env, Globals globals)
{
Flowable tmpres = null;
tmpres = ResolveRuleMatch(env, globals);
return tmpres;
}

/// <summary>
/// Applies GetExpType to TheParam with no arguments and tests the first solution in two cases. An
/// ArrayMarker functor with exactly two arguments yields the element type info followed by the
/// array dimension denoter. A value of type VjType is expanded by ExpandSegmentRule. Anything else
/// gives the empty string.
/// </summary>
public Flowable ResolveRuleMatch(Environment env, Globals globals)
{
Sexp the_csel = MUtils.the_sexecuting(ParamSymbols.GetExpType, env.lookupVariable(ParamSymbols.TheParam)).apply(Compound.nil, null, globals).getHead();

Flowable tmpres = null;
Frame cframe = PairFrame.nil;

if((tmpres = MatchTypedFunctor(the_csel, cframe, env, globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)tmpres.getHead());
return env.lookupVariable(ParamSymbols.StringAppend).apply(env.lookupVariable(ParamSymbols.GetTypeInfo).apply(env.lookupVariable(ParamSymbols.AType).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(ParamSymbols.GetArrayDimsDenoter).apply(env.lookupVariable(ParamSymbols.Dimensions).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
}
else if((tmpres = MatchTypedSegment(the_csel, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)tmpres.getHead());
return ExpandSegmentRule(env, globals);
}
else return Constants.EmptyString;
}

/// <summary>
/// Defines TypeInfo as the type info of ParamType, forcing its solutions so ifmethod label 2431 can
/// read it back. It then compares TypeInfo to the empty string, and that result selects between
/// returning TypeInfo and falling back to ResolveSegmentRule.
/// </summary>
public Flowable ExpandSegmentRule(Environment env, Globals globals)
{
((Sexp)env.defineVariable(ParamSymbols.TypeInfo, env.lookupVariable(ParamSymbols.GetTypeInfo).apply(env.lookupVariable(ParamSymbols.ParamType).crossCons(Compound.nil), null, globals))).forceAllSolutions();
return env.lookupVariable(ParamSymbols.EqualPredicate).apply(env.lookupVariable(ParamSymbols.TypeInfo).crossCons(((Sexp)Constants.EmptyString).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(2432,2431, this, env, globals));
}

/// <summary>
/// Returns the single argument of an IdMarker functor when the first solution of ParamType is one,
/// and the empty string otherwise.
/// </summary>
public Flowable ResolveSegmentRule(Environment env, Globals globals)
{
Sexp the_chosen = env.lookupVariable(ParamSymbols.ParamType).getHead();

Flowable tmpres = null;
Frame cframe = PairFrame.nil;

if((tmpres = MatchSegmentFunctor(the_chosen, cframe, env, globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)tmpres.getHead());
return env.lookupVariable(ParamSymbols.ParamTypeName);
}
else return Constants.EmptyString;
}

public Flowable MatchSegmentFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, ParamSymbols.IdMarker)) != null)
return BindSegmentResult(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// Requires exactly one argument; zero, two or more fail.
/// </summary>
public Flowable BindSegmentResult(Compound exp, Frame cframe, Environment env, Globals globals)
{
if(exp != Compound.nil && exp.cdr == Compound.nil)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.ParamTypeName, (Flowable)exp.car));
return cframe;
}
else return KStream.theEmptyStream;
}

/// <summary>
/// Binds the expression as ParamType only when AMHelper reports it is of VjType.
/// </summary>
public Flowable MatchTypedSegment(Sexp expr, Frame cframe, Environment env, Globals globals)
{
if(AMHelper.isType(ParamSymbols.VjType, expr, env, globals))
cframe = cframe.addBinding(new Binding(ParamSymbols.ParamType, (Flowable)expr));
else return KStream.theEmptyStream;
return cframe;
}

public Flowable MatchTypedFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if((exp = WfeHelper.wfeFunctorCheckExpression(exp, ParamSymbols.ArrayMarker)) != null)
return MatchTypedArguments(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}

/// <summary>
/// Requires exactly two arguments, bound in order as AType and Dimensions.
/// </summary>
public Flowable MatchTypedArguments(Compound exp, Frame cframe, Environment env, Globals globals)
{
if(exp.Length() == 2)
{
cframe = cframe.addBinding(new Binding(ParamSymbols.AType, (Flowable)exp.car));
exp = exp.cdr;
cframe = cframe.addBinding(new Binding(ParamSymbols.Dimensions, (Flowable)exp.car));
exp = exp.cdr;
return cframe;
}
else return KStream.theEmptyStream;
}

/// <summary>
/// Requires a one-element list and binds its element as TheParam.
/// </summary>
public Flowable MatchSingleBinding(Compound exp, Environment env, Globals globals)
{
Frame a_cframe = PairFrame.nil;

if(exp != Compound.nil && exp.cdr == Compound.nil)
{
a_cframe = a_cframe.addBinding(new Binding(ParamSymbols.TheParam, (Flowable)exp.car));
return a_cframe;
}
else return KStream.theEmptyStream;
}



/// <summary>
/// Continuation dispatcher for the GenericInternalFunction and GenericPromise objects created here;
/// state holds the values captured at creation, and arg is the stream element. Label 0 rebinds
/// TheParam per solution. Labels 1 and 3 adjoin a frame and expand rule sets 0 and 1. Label 2
/// finishes the rule set 1 match, and 4 is the deferred method-name match.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
Flowable res = null;

switch(label) {
case 0:res = ExpandSingleton(((Environment)state[0]).adjoin((Frame)MatchSingleBinding((Compound)arg, (Environment)state[0], (Globals)state[1]).getHead()), (Globals)state[1]);
break;
case 1:
// Adjoins the frame to the closure's env field, since state holds only globals here, and stores
// the result in InternalFunction.addjoinresult before expanding.
InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
res = ExpandFunctorCall(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 2:res = MatchSingleElement((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
break;
case 3:
InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
res = ExpandTemplateForm(InternalFunction.addjoinresult, (Globals)state[0]);
break;
case 4:res = MatchLiteralKeyword((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
break;
}

 return res;
}
/// <summary>
/// Selects which rule set apply uses; set once by the constructor.
/// </summary>
private Int32 closureid = 0;
public SyntaxClosure(Int32 cid, Environment env, Globals globals):base(env) {
 closureid = cid;
}
/// <summary>
/// Matches args with the rule set for closureid and evaluates its body. When exp is CallXOperator,
/// rule sets 0 and 1 map their body over every match in the stream; otherwise only the first frame
/// is used.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
{
Flowable arg0_res = null;
Flowable tmpres = null;

switch(closureid) {
case 3:
arg0_res = ExtractPairBindings(args, env, globals);
if(arg0_res != KStream.theEmptyStream) tmpres = EvalDefinition(env.adjoin((Frame)arg0_res.getHead()), globals);
break;
case 2:
arg0_res = MatchSingleSegment(args, env, globals);
if(arg0_res != KStream.theEmptyStream) tmpres = LookupSegmentValue(env.adjoin((Frame)arg0_res.getHead()), globals);
break;
case 1:
arg0_res = MatchSequence(args, env, globals);
if(arg0_res != KStream.theEmptyStream) if(exp != ParamSymbols.CallXOperator) tmpres = ExpandTemplateForm(env.adjoin((Frame)arg0_res.getHead()), globals);
else tmpres = arg0_res.flatmap(new GenericInternalFunction(this, 3,new object[] {globals}));
break;
case 0:
arg0_res = MatchSingleArgument(args, env, globals);
if(arg0_res != KStream.theEmptyStream) if(exp != ParamSymbols.CallXOperator) tmpres = ExpandFunctorCall(env.adjoin((Frame)arg0_res.getHead()), globals);
else tmpres = arg0_res.flatmap(new GenericInternalFunction(this, 1,new object[] {globals}));
break;
}
// On no match, CallXOperator gets the empty stream, a symbol operator is returned as is, and any
// other operator raises OutOfTheLanguageException. An unknown closureid leaves arg0_res null, so
// the result is null.
if(arg0_res == KStream.theEmptyStream)
if(exp == ParamSymbols.CallXOperator) tmpres = KStream.theEmptyStream;
else if (exp is SymbolAtom) tmpres = exp;
else throw new OutOfTheLanguageException(exp);
return tmpres;
}
}}
