/*
 * Implements a family of closures, chosen by closureid, that run an expression under a handler for
 * user-thrown exceptions and test a single argument with predicates. Id 0 binds Expression,
 * evaluates GetExpType on it and walks the resulting stream lazily through InterleaveResult and
 * call label 0, so an exception raised while forcing any later tail reaches the same handler.
 * HandleUserThrow rethrows unless the thrown type equals the quoted NotFound symbol; otherwise it
 * runs a closure with id 1 that binds Error and calls DollarUnresolved. Ids 3 and 2 accept one
 * argument that passes BooleanP or StringP; for id 3, ifmethod holds the labeled branches that
 * RunIfChain links together.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.phpparsertrees;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime;
namespace Zenletia.PHPCA.Closures7 {
[Serializable]
public class TryCatchClosure : ClosureAtom {
/// <summary>
/// Each label is a branch named in an ifinternalfunction built in this class: RunIfChain pairs 1550
/// with 1549 and 1552 with 1551, and case 1551 pairs 1548 with 1547, so the labels form a small
/// decision tree.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals) {
Flowable ret = null ;
switch(label) {
case 1551:
{
// Builds a callable from IsConstantDefinedP and the value of StarSt, applies it to (FalseString)
// and branches again on the result.
Flowable temptest120181 = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.IsConstantDefinedP, env.lookupVariable(PredefinedSymbols.StarSt));
// The argument list is built on first use and kept in WellKnownAtoms, so later calls, and any
// other code that reads the same field, reuse that one list.
Compound tempargs120182 = WellKnownAtoms.EmptyCompound2 ?? (WellKnownAtoms.EmptyCompound2= new Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.FalseString, Compound.nil));
ret = temptest120181.apply(tempargs120182, (Flowable)null, globals).flatmap(new ifinternalfunction(1548, 1547, this, env, globals));
} break;
case 1552:
{
Flowable tempPositive120178 = env.lookupVariable(PredefinedSymbols.GetTypeName);
Flowable tempNegative120180 = env.lookupVariable(PredefinedSymbols.DollarId);
Compound tempargs120176 = WellKnownAtoms.EmptyCompound1 ?? (WellKnownAtoms.EmptyCompound1= new Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.TrueString, new Compound(Globals.FALSE, Compound.nil)));
// DollarId is applied to (TrueString FALSE), and its result is wrapped as the single argument to
// GetTypeName; case 1548 does the same with FalseString.
ret = (tempPositive120178.apply((tempNegative120180.apply(tempargs120176, (Flowable)null, globals)).crossCons(Compound.nil), (Flowable)null, globals));
} break;
case 1549:
{
ret = Globals.FALSE;
} break;
case 1550:
{
Flowable temptest120184 = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.IsConstantDefinedP, env.lookupVariable(PredefinedSymbols.StarSt));
Compound tempargs120186 = WellKnownAtoms.EmptyCompound7 ?? (WellKnownAtoms.EmptyCompound7= new Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.TrueString, Compound.nil));
ret = temptest120184.apply(tempargs120186, (Flowable)null, globals);
} break;
case 1547:
{
ret = (((Flowable)((env).lookupVariable(PredefinedSymbols.DollarBoolean))).apply(Compound.nil, (Flowable)null, globals));
} break;
case 1548:
{
Flowable tempPositive120178 = env.lookupVariable(PredefinedSymbols.GetTypeName);
Flowable tempNegative120180 = env.lookupVariable(PredefinedSymbols.DollarId);
Compound tempargs120176 = WellKnownAtoms.EmptyCompound4 ?? (WellKnownAtoms.EmptyCompound4= new Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)WellKnownAtoms.FalseString, new Compound(Globals.FALSE, Compound.nil)));
ret = (tempPositive120178.apply((tempNegative120180.apply(tempargs120176, (Flowable)null, globals)).crossCons(Compound.nil), (Flowable)null, globals));
} break;
}
return ret;
}
public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) { 
Frame cdnmframe = PairFrame.nil;
// Exactly one argument is required; nil or a list of two or more elements gives the empty stream.
if (exp != Compound.nil && exp.cdr == Compound.nil) {
return this.ContinueSingleMatch(((Flowable)BindSingleMatchValue(exp.car, cdnmframe, env, globals)), env, globals);
} else {
 return KStream.theEmptyStream; 
}
}
public Flowable ContinueSingleMatch(Flowable matchresult, Environment env, Globals globals) { 
if (matchresult == KStream.theEmptyStream)
return KStream.theEmptyStream;
Flowable matchresult120177 = null;
matchresult120177 = RunSingleMatchPredicate(env.adjoin((Frame)matchresult), globals);
// BooleanP can give three outcomes: an empty stream fails; a single value keeps the frame unless
// it is FALSE; several values are flatmapped through call label 3, which keeps the frame, held in
// state slot 0, for each non-FALSE value.
if (matchresult120177 == KStream.theEmptyStream)
matchresult120177 = KStream.theEmptyStream;
else if (matchresult120177.isSingletonStream())
if (matchresult120177 !=Globals.FALSE)
matchresult120177 = matchresult;
else matchresult120177 = KStream.theEmptyStream;
else
{
Flowable ee_tempres = matchresult120177;
TryCatchClosure closure_self = this;
int closure_id = 3;
Object[] state_array_tempest = new Object[1];
state_array_tempest[0] = ((Object)matchresult);
 matchresult120177 = ee_tempres.flatmap(new GenericInternalFunction(closure_self, closure_id, state_array_tempest));
}
return matchresult120177;
}
public Flowable RunSingleMatchPredicate(Environment env, Globals globals) {
return ((Flowable)env.lookupVariable(PredefinedSymbols.BooleanP)).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(Compound.nil), (Flowable)null, globals);
}
public Flowable BindSingleMatchValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Frame cframe, Environment env, Globals globals) { 
cframe = cframe.addBinding(new Binding(PredefinedSymbols.X, (Flowable)exp));
return (((Frame)(cframe)));
}
public Flowable RunIfChain(Environment env, Globals globals) {
// X is branched on first with 1550/1549, and that result is branched on again with 1552/1551.
return env.lookupVariable(PredefinedSymbols.X).flatmap(new ifinternalfunction(1550, 1549, this, env, globals)).flatmap(new ifinternalfunction(1552, 1551, this, env, globals)); ;
}
public Flowable MatchAlternativeArgument(Compound exp, Environment env, Globals globals) { 
Frame cdnmframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
return this.ContinueAlternativeMatch(((Flowable)BindAlternativeMatchValue(exp.car, cdnmframe, env, globals)), env, globals);
} else {
 return KStream.theEmptyStream; 
}
}
public Flowable ContinueAlternativeMatch(Flowable matchresult, Environment env, Globals globals) { 
if (matchresult == KStream.theEmptyStream)
return KStream.theEmptyStream;
Flowable matchresult120222 = null;
matchresult120222 = RunAlternativePredicate(env.adjoin((Frame)matchresult), globals);
// Same three-way handling as ContinueSingleMatch, but with StringP and call label 1.
if (matchresult120222 == KStream.theEmptyStream)
matchresult120222 = KStream.theEmptyStream;
else if (matchresult120222.isSingletonStream())
if (matchresult120222 !=Globals.FALSE)
matchresult120222 = matchresult;
else matchresult120222 = KStream.theEmptyStream;
else
{
Flowable ee_tempres = matchresult120222;
TryCatchClosure closure_self = this;
int closure_id = 1;
Object[] state_array_tempest = new Object[1];
state_array_tempest[0] = ((Object)matchresult);
 matchresult120222 = ee_tempres.flatmap(new GenericInternalFunction(closure_self, closure_id, state_array_tempest));
}
return matchresult120222;
}
public Flowable RunAlternativePredicate(Environment env, Globals globals) {
return ((Flowable)env.lookupVariable(PredefinedSymbols.StringP)).apply(env.lookupVariable(PredefinedSymbols.X).crossCons(Compound.nil), (Flowable)null, globals);
}
public Flowable BindAlternativeMatchValue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Frame cframe, Environment env, Globals globals) { 
cframe = cframe.addBinding(new Binding(PredefinedSymbols.X, (Flowable)exp));
return (((Frame)(cframe)));
}
public Flowable LookupMatchResult(Environment env, Globals globals) {
return env.lookupVariable(PredefinedSymbols.StarStringType);
}
public Flowable MatchBoundSingleArgument(Compound exp, Environment env, Globals globals) { 
Frame cdnmframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
cdnmframe = cdnmframe.addBinding(new Binding(PredefinedSymbols.Expression, (Flowable)exp.car));
return (((Frame)(cdnmframe)));
} else {
 return KStream.theEmptyStream; 
}
}
public Flowable EvaluateSingleGuard(Environment env, Globals globals) {
return this.EvaluateGuardedBody(env, globals);
}
public Flowable HandleUserThrow(UserThrownKablokException c, Environment env, Globals globals) { 
// MatchCatchType gives the empty stream for any thrown type other than the quoted NotFound symbol,
// so such exceptions are rethrown unchanged to an outer handler.
if (this.MatchCatchType(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream)
throw (c);
// The new closure with id 1 is flatmapped with a KCatchInternalFunction that holds the exception;
// that closure expects one argument, binds it as Error and calls DollarUnresolved.
return ((Flowable)new TryCatchClosure(1, env, globals).flatmap(new KCatchInternalFunction(c, globals)));
}
public Flowable MatchNamedArgument(Compound exp, Environment env, Globals globals) { 
Frame cdnmframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
cdnmframe = cdnmframe.addBinding(new Binding(PredefinedSymbols.Error, (Flowable)exp.car));
return (((Frame)(cdnmframe)));
} else {
 return KStream.theEmptyStream; 
}
}
public Flowable RunBodyForm(Environment env, Globals globals) {
return ((Flowable)env.lookupVariable(PredefinedSymbols.DollarUnresolved)).apply(Compound.nil, (Flowable)null, globals);
}
public Flowable InterleaveResult(Flowable result, Environment env, Globals globals) {
// Empty and single-element streams have no later elements to guard and are returned unchanged.
if (result == KStream.theEmptyStream || result.isSingletonStream())
return result;
else {
// For longer streams, the head is returned now, interleaved with a promise for call label 0 that
// carries the stream, environment and globals. E.g. with three elements, element 1 comes first;
// forcing the promise takes the tail, which still has two elements, and repeats.
return result.getHead().interleave(new GenericPromise(this, 0, new Object[] {result, env, globals}));
}
}
public Flowable EvaluateGuardedBody(Environment env, Globals globals) { 
Flowable ef_tempmatchres = null;
Flowable summativeres = null;
try {
// Only exceptions thrown while the first result is computed are caught here; those raised later,
// while tails are forced, are caught in call label 0.
ef_tempmatchres = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.GetExpType, env.lookupVariable(PredefinedSymbols.Expression)).apply(Compound.nil, (Flowable)null, globals);
}
catch (UserThrownKablokException c) { 
summativeres = this.HandleUserThrow(c, env, globals);
}
// summativeres is still null only when nothing was caught, so a handler result is returned as is
// and a normal result is interleaved.
if (summativeres == null)
summativeres = this.InterleaveResult(ef_tempmatchres, env, globals);
return summativeres;
}
public Flowable MatchCatchType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Frame cframe, Environment env, Globals globals) {
Flowable retval = null;
// On a match, the given frame is returned unchanged to signal success.
if (!exp.equalp(new QuotedAtom(PredefinedSymbols.NotFound)))
return KStream.theEmptyStream;
else retval = cframe;
return retval;
}
public override Flowable call(int label, Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
Flowable ret = null ;
switch (label){ 
case 0:
{
Flowable temptest120181 = null;
Flowable tempres = null;
try
{
// The try covers only the forcing of the tail; recursing through InterleaveResult afterwards wraps
// the rest of the stream, so every later tail is guarded the same way.
temptest120181 = ((Flowable)((Object[])state)[0]).tail();
}
catch(UserThrownKablokException e)
{
tempres = HandleUserThrow(e, (Environment)((Object[])state)[1], (Globals)((Object[])state)[2]);
}
if (tempres == null)
tempres = InterleaveResult(temptest120181, (Environment)((Object[])state)[1], (Globals)((Object[])state)[2]);
ret = tempres;
break;
}
case 1 :
{
// Labels 1 and 3 are the per-value filters of the two Continue methods: a non-FALSE value returns
// the saved frame, and FALSE drops it.
if (arg != Globals.FALSE)
ret = ((Flowable)((Object[])state)[0]);
else return KStream.theEmptyStream;
break;
}
case 2:
{
// Extends the closure's own environment with the frame at the head of arg and also stores that
// environment in the static InternalFunction.addjoinresult; globals come from state slot 0.
Environment _CDNM_outcome_frame_of_CLAUSE_ = InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
ret = (LookupMatchResult(_CDNM_outcome_frame_of_CLAUSE_, (Globals)((Object[])state)[0]));
break;
}
case 3 :
{
if (arg != Globals.FALSE)
ret = ((Flowable)((Object[])state)[0]);
else return KStream.theEmptyStream;
break;
}
case 4:
{
Environment _CDNM_outcome_frame_of_CLAUSE_ = InternalFunction.addjoinresult= env.adjoin((Frame)arg.getHead());
ret = (RunIfChain(_CDNM_outcome_frame_of_CLAUSE_, (Globals)((Object[])state)[0]));
break;
}
}
return ret;
}
public TryCatchClosure(int cid, Environment env, Globals globals):base(env){
closureid = cid;
}
int closureid = 0;
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Flowable ihpptemp = null;
Flowable ihpptemp1 = null;
switch(closureid){
case 1: 
ihpptemp1 = (MatchNamedArgument(args, env, globals));
if (ihpptemp1 != KStream.theEmptyStream) ihpptemp = (RunBodyForm(env.adjoin((Frame)ihpptemp1.getHead()), globals));
break;
case 3: 
ihpptemp1 = (MatchSingleArgument(args, env, globals));
// Under CallXOperator every frame in the match stream is evaluated through call label 4; otherwise
// only the head frame is used and RunIfChain runs once.
if (ihpptemp1 != KStream.theEmptyStream) if(exp != PredefinedSymbols.CallXOperator)ihpptemp = (RunIfChain(env.adjoin((Frame)ihpptemp1.getHead()), globals)); else
ihpptemp = (((Flowable)ihpptemp1.flatmap(new GenericInternalFunction(this, 4, new Object[] {globals}))));
break;
case 2: 
ihpptemp1 = (MatchAlternativeArgument(args, env, globals));
// Same split as id 3, using call label 2 and LookupMatchResult.
if (ihpptemp1 != KStream.theEmptyStream) if(exp != PredefinedSymbols.CallXOperator)ihpptemp = (LookupMatchResult(env.adjoin((Frame)ihpptemp1.getHead()), globals)); else
ihpptemp = (((Flowable)ihpptemp1.flatmap(new GenericInternalFunction(this, 2, new Object[] {globals}))));
break;
case 0: 
ihpptemp1 = (MatchBoundSingleArgument(args, env, globals));
if (ihpptemp1 != KStream.theEmptyStream) ihpptemp = (EvaluateSingleGuard(env.adjoin((Frame)ihpptemp1.getHead()), globals));
break;
 }
if(ihpptemp1== KStream.theEmptyStream){
if(exp==PredefinedSymbols.CallXOperator) ihpptemp = (KStream.theEmptyStream);
else if(exp is SymbolAtom) ihpptemp = exp;
else throw new OutOfTheLanguageException(exp);
}
return ihpptemp;
}
}}
