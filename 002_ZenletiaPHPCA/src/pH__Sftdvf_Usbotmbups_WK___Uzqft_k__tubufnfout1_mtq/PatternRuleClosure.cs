/*
 * Implements a closure whose apply behaviour is chosen by the id given at construction: ids 0 and
 * 1 store and return the variable z113329, id 2 expands the list in m13486 into an accumulated
 * result, and id 3 runs a rule set over a single typed argument. Each id first matches the
 * argument list into a frame, then runs its body in the closure environment extended with that
 * frame. Bodies build lazy Flowable streams with flatmap and run them with forceAllSolutions, so a
 * variable update is done before the next step reads it. Conditional steps are ifinternalfunction
 * objects carrying label pairs that match cases of ifmethod, and the pattern matchers pass the
 * unmatched list onward through GenericInternalFunction and call label 0.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sblocks;
using Zenletia.Kablok.Runtime.parser.sblocks.atoms;
using Zenletia.Kablok.Runtime.parser.sblocks.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.knowledge;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
[System.Serializable]
public class PatternRuleClosure : ClosureAtom {
/// <summary>
/// Dispatches on a label taken from the pairs handed to ifinternalfunction; many cases just yield
/// Globals.TRUE or Globals.FALSE, while others call the bodies below, such as 1252 running
/// ExecuteRule and 1248 running CompileRuleBody. A label with no case returns null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals) {
Flowable result = null;
switch(label) {
  case 1251:
  result = Globals.TRUE;
  break;
  case 1252:
  {
  result = ExecuteRule(env, globals);
  }
  break;
  case 1249:
  result = Globals.TRUE;
  break;
  case 1250:
  result = Globals.FALSE;
  break;
  case 1247:
  result = Globals.TRUE;
  break;
  case 1248:
  {
  result = CompileRuleBody(env, globals);
  }
  break;
  case 1245:
  // Applies m13406 to a one-element list holding m12798; used while RunRuleSet builds m13492.
  result = env.lookupVariable(Symbols.m13406).apply(env.lookupVariable(Symbols.m12798).crossCons((Flowable)Compound.nil),  null, globals);
  break;
  case 1246:
  result = Compound.nil;
  break;
  case 1243:
  result = ApplyMatchedTemplate(env, globals);
  break;
  case 1244:
  result = ResolveTemplate(env, globals);
  break;
  case 1241:
  result = Globals.FALSE;
  break;
  case 1242:
  // Loop step for ExpandRuleList: applies m13464 to m12798 and chains the 1239/1240 pair onto that
  // result.
  result = env.lookupVariable(Symbols.m13464).apply(env.lookupVariable(Symbols.m12798).crossCons((Flowable)Compound.nil), null, globals)
.flatmap(new ifinternalfunction(1240,1239,this,env,globals));
  break;
  case 1239:
  result = Globals.TRUE;
  break;
  case 1240:
  result = Globals.FALSE;
  break;
  case 1237:
  result = env.lookupVariable(Symbols.m13224).apply(env.lookupVariable(Symbols.m12798).crossCons((Flowable)Compound.nil),  null, globals);
  break;
  case 1238:
  // Passes m13476 together with m12798 to z113483, then hands that result to m12604.
  result = env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.z113483).apply(env.lookupVariable(Symbols.m13476).crossCons(env.lookupVariable(Symbols.m12798).crossAppend((Flowable)Compound.nil)),  null, globals).crossCons((Flowable)Compound.nil), null, globals);
  break;
  case 1235:
  result = Globals.FALSE;
  break;
  case 1236:
  result = env.lookupVariable(Symbols.z113235).apply(env.lookupVariable(Symbols.m13470).crossCons(env.lookupVariable(Symbols.m13484).apply((Compound)Compound.nil,  null, globals).crossCons((Flowable)Compound.nil)),  null, globals)
.flatmap(new ifinternalfunction(1232,1231,this,env,globals));
  break;
  case 1233:
  result = Globals.TRUE;
  break;
  case 1234:
  result = Globals.FALSE;
  break;
  case 1231:
  result = Globals.TRUE;
  break;
  case 1232:
  result = Globals.FALSE;
  break;
  case 1229:
  result = env.lookupVariable(Symbols.z113479).apply(env.lookupVariable(Symbols.z113469).crossCons((Flowable)Compound.nil),  null, globals);
  break;
  case 1230:
  result = env.lookupVariable(Symbols.m13480).apply(env.lookupVariable(Symbols.z113481).apply((Compound)Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.z113469).crossCons((Flowable)Compound.nil)), null, globals);
  break;
  case 1227:
  result = Globals.TRUE;
  break;
  case 1228:
  result = MUtils.the_sexecuting(Symbols.z112837, env.lookupVariable(Symbols.m12838)).apply(env.lookupVariable(Symbols.z112839).apply(env.lookupVariable(Symbols.z113461).crossCons(((Sexp)SexpLiterals.ReturnKeyword).crossCons(((Sexp)SexpLiterals.StatementWord).crossCons((Flowable)Compound.nil))), null, globals).crossCons((Flowable)Compound.nil), null, globals);
  break;
  case 1225:
  result = Globals.TRUE;
  break;
  case 1226:
  result = Globals.FALSE;
  break;
}
return result;
}
/// <summary>
/// Accepts exactly one argument that passes the m12550 type check and binds it to m12548. For
/// example, (x) of that type gives a frame holding m12548 = x, while () or (x y) give the empty
/// stream.
/// </summary>
public Flowable BindSingleItem(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if((exp != Compound.nil && (exp).cdr == Compound.nil)) if(AMHelper.isType(Symbols.m12550, (exp).car, env, globals)) frame = frame.addBinding(new Binding(Symbols.m12548, (exp).car)); else return KStream.theEmptyStream;
else return KStream.theEmptyStream;
return frame;
}
/// <summary>
/// Builds the rule collection m13492, resets the result m13336, then runs each step over m13514's
/// output; ExecuteRule (label 1252) reassigns m13336, so the value returned is whatever the last
/// executed step left there.
/// </summary>
public Flowable RunRuleSet(Environment env, Globals globals) {
(env.defineVariable(Symbols.m13492, env.lookupVariable(Symbols.m13464).apply(env.lookupVariable(Symbols.m12798).crossCons((Flowable)Compound.nil), null, globals)
.flatmap(new ifinternalfunction(1246,1245,this,env,globals)))).forceAllSolutions();
// The reset must happen before the loop, because CompileRuleBody reads m13336 while the loop runs.
env.setVariable(Symbols.m13336, env.lookupVariable(Symbols.z112545).apply((Compound)Compound.nil, null, globals)).forceAllSolutions();
env.lookupVariable(Symbols.m13514).apply(env.lookupVariable(Symbols.m13492).crossCons((Flowable)Compound.nil), null, globals)
.flatmap(new ifinternalfunction(1250,1249,this,env,globals))
.flatmap(new ifinternalfunction(1252,1251,this,env,globals))
.forceAllSolutions();
return env.lookupVariable(Symbols.m13336);
}
/// <summary>
/// Recomputes m13336 from m13492 and the bound item m12548, defines m13494 as the executed form,
/// and compiles the body (label 1248) only along the branch chained after IsRuleMatched.
/// </summary>
public Flowable ExecuteRule(Environment env, Globals globals) {
env.setVariable(Symbols.m13336, env.lookupVariable(Symbols.z113267).apply(env.lookupVariable(Symbols.m13492).crossCons(env.lookupVariable(Symbols.m12548).crossCons((Flowable)Compound.nil)), null, globals)).forceAllSolutions();
(env.defineVariable(Symbols.m13494, MUtils.the_sexecuting(Symbols.z113495, env.lookupVariable(Symbols.m12548)).apply(env.lookupVariable(Symbols.m13496).apply(env.lookupVariable(Symbols.z113497).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions();
return IsRuleMatched(env, globals)
.flatmap(new ifinternalfunction(1248,1247,this,env,globals));
}
/// <summary>
/// Inspects only the head of m13494; the frames produced by matching are discarded, so only whether
/// any match exists decides between TRUE and FALSE.
/// </summary>
public Flowable IsRuleMatched(Environment env, Globals globals) {
Sexp exp = env.lookupVariable(Symbols.m13494).getHead();
Flowable newFrames;
Frame frame = PairFrame.nil;
if((newFrames = MatchFunctorExpression(exp, frame, env, globals)) != KStream.theEmptyStream)
{
return Globals.TRUE;
}
else
{
newFrames = PairFrame.nil;
return Globals.FALSE;
}
}
/// <summary>
/// Succeeds only for a z113513 functor form and then matches its argument list; any other shape
/// yields the empty stream.
/// </summary>
public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z113513)) != null) return MatchExpressionList(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
public Flowable MatchExpressionList(Compound exp, Frame cframe, Environment env, Globals globals) {
// The first element must be a z113509 form; for each frame it yields, the continuation (call label
// 0) binds the remaining elements. For (z113513 (z113509 a b) c) this gives m13506 = segment (a b)
// and m12786 = segment (c). An empty argument list does not match.
if(exp != Compound.nil) return MatchHeadExpression((exp).car,cframe,env,globals).flatmap(new GenericInternalFunction(this,0,new object[] { exp.cdr, env, globals }));
else return KStream.theEmptyStream;
}
public Flowable MatchSegmentPrefix(Compound exp, Frame cframe, Environment env, Globals globals)
{ 
return BindSegmentPrefix(exp,exp,cframe,env,globals);
}
public Flowable BindSegmentPrefix(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{ 
  // Binds the whole remaining list as one segment, so this step cannot fail.
  return
  cframe.addBinding(new Binding(Symbols.m12786, new SegmentAtom(exp,Compound.nil)));
}
public Flowable MatchHeadExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z113509)) != null)
return MatchExpressionTail(((Compound)exp).cdr,cframe,env,globals);
else return KStream.theEmptyStream;
}
public Flowable MatchExpressionTail(Compound exp, Frame cframe, Environment env, Globals globals)
{ 
return BindTailSegment(exp,exp,cframe,env,globals);
}
public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{ 
  // Captures every argument of the z113509 form as one segment under m13506.
  return
  cframe.addBinding(new Binding(Symbols.m13506, new SegmentAtom(exp,Compound.nil)));
}
/// <summary>
/// Executes m13494 under the form (m13500 z113501), stores it as z113499, then applies z113499
/// under m13378 to the current m13336.
/// </summary>
public Flowable CompileRuleBody(Environment env, Globals globals) {
(env.defineVariable(Symbols.z113499, MUtils.theexecuting(new Compound((Symbols.m13500),new Compound((Symbols.z113501),Compound.nil)), env.lookupVariable(Symbols.m13494)))).forceAllSolutions();
return MUtils.the_sexecuting(Symbols.m13378, env.lookupVariable(Symbols.z113499)).apply(env.lookupVariable(Symbols.m13336).crossCons((Flowable)Compound.nil), null, globals);
}
/// <summary>
/// Matches exactly one argument equal to m13344, either directly or as the inner expression of a
/// typed expression; success binds nothing and returns an empty frame.
/// </summary>
public Flowable MatchLiteralSymbol(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && (exp).cdr == Compound.nil)
{if(!(exp).car.equalp(Symbols.m13344))
  if(!(exp).car.typedExpressionp() || !(exp).car.getExpression().equalp(Symbols.m13344))
  return KStream.theEmptyStream;
return frame;
}
else return KStream.theEmptyStream;
}
/// <summary>
/// Starts the accumulator z113459 as nil; the loop steps (ResolveTemplate and ApplyMatchedTemplate)
/// overwrite it, and the final value is handed to m13172.
/// </summary>
public Flowable ExpandRuleList(Environment env, Globals globals) {
(env.defineVariable(Symbols.z113459, (Flowable)(Compound.nil))).forceAllSolutions();
env.lookupVariable(Symbols.m13486)
.flatmap(new ifinternalfunction(1242,1241,this,env,globals))
.flatmap(new ifinternalfunction(1244,1243,this,env,globals))
.forceAllSolutions();
return env.lookupVariable(Symbols.m13172).apply((env.lookupVariable(Symbols.z113459)).crossAppend(Compound.nil), null, globals);
}
/// <summary>
/// Tries to read the head of z113467 as a template; on a match its first frame extends the
/// environment before the parts are built.
/// </summary>
public Flowable ResolveTemplate(Environment env, Globals globals) {
Sexp exp = env.lookupVariable(Symbols.z113467).getHead();
Flowable newFrames;
Frame frame = PairFrame.nil;
if((newFrames
  = MatchTemplateFunctor(exp, frame,env,globals)) != KStream.theEmptyStream)
{
env = env.adjoin((Frame)newFrames.getHead());
return BuildTemplateParts(env, globals);
}
else
{
// With no match, z113459 receives the result of applying m13224 to m12798.
newFrames = PairFrame.nil;
env = env.adjoin((Frame)newFrames.getHead());
return env.setVariable(Symbols.z113459, env.lookupVariable(Symbols.m13224).apply(env.lookupVariable(Symbols.m12798).crossCons((Flowable)Compound.nil), null, globals));
}
}
/// <summary>
/// Defines m13476 from the items of m13482, each passed through the 1229/1230 pair that uses
/// z113469, then sets z113459 from a chain of three conditional steps over m13476.
/// </summary>
public Flowable BuildTemplateParts(Environment env, Globals globals) {
(env.defineVariable(Symbols.m13476, env.lookupVariable(Symbols.z113477).apply(env.lookupVariable(Symbols.m13478).apply(env.lookupVariable(Symbols.m13482).flatmap(new ifinternalfunction(1230,1229,this,env,globals)).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions();
return env.setVariable(Symbols.z113459, env.lookupVariable(Symbols.z113235).apply(env.lookupVariable(Symbols.m13476).crossCons(env.lookupVariable(Symbols.z113485).apply((Compound)Compound.nil, null, globals).crossCons((Flowable)Compound.nil)), null, globals)
.flatmap(new ifinternalfunction(1234,1233,this,env,globals))
.flatmap(new ifinternalfunction(1236,1235,this,env,globals))
.flatmap(new ifinternalfunction(1238,1237,this,env,globals)));
}
public Flowable MatchTemplateFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
if((exp = WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m13474)) != null) return BindTemplateArguments(((Compound)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream;
}
/// <summary>
/// Needs at least three arguments. For (m13474 a b c d e) it binds z113471 = a, m13470 = b, z113469
/// = c, and the remainder segment (d e) to m12648; with fewer than three it yields the empty
/// stream.
/// </summary>
public Flowable BindTemplateArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
if(exp != Compound.nil)
{cframe = cframe.addBinding(new Binding(Symbols.z113471, (exp).car));
exp = (exp).cdr;
}
else return KStream.theEmptyStream;
if(exp != Compound.nil)
{cframe = cframe.addBinding(new Binding(Symbols.m13470, (exp).car));
exp = (exp).cdr;
}
else return KStream.theEmptyStream;
if(exp != Compound.nil)
{cframe = cframe.addBinding(new Binding(Symbols.z113469, (exp).car));
exp = (exp).cdr;
}
else return KStream.theEmptyStream;
return BindTemplateRest(exp, exp, cframe, env, globals);
}
public Flowable BindTemplateRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{ 
  return
  cframe.addBinding(new Binding(Symbols.m12648, new SegmentAtom(exp,Compound.nil)));
}
/// <summary>
/// Runs the conditional steps over m13464's result for their effects, then replaces z113459 with
/// the result of calling m12604 with no arguments.
/// </summary>
public Flowable ApplyMatchedTemplate(Environment env, Globals globals) {
env.lookupVariable(Symbols.m13464).apply(env.lookupVariable(Symbols.m12798).crossCons((Flowable)Compound.nil), null, globals)
.flatmap(new ifinternalfunction(1226,1225,this,env,globals))
.flatmap(new ifinternalfunction(1228,1227,this,env,globals))
.forceAllSolutions();
return env.setVariable(Symbols.z113459, env.lookupVariable(Symbols.m12604).apply((Compound)Compound.nil, null, globals));
}
/// <summary>
/// Read side of the z113329 pair used by closure id 1; it takes no arguments.
/// </summary>
public Flowable GetCurrentInput(Environment env, Globals globals)
{ 
  return
  env.lookupVariable(Symbols.z113329);
}
/// <summary>
/// Accepts exactly one argument and binds it to z113333; any other count yields the empty stream.
/// </summary>
public Flowable BindInputItem(Compound exp, Environment env, Globals globals) {
Frame frame = PairFrame.nil;
if(exp != Compound.nil && (exp).cdr == Compound.nil)
{frame = frame.addBinding(new Binding(Symbols.z113333, (exp).car));
return frame;}
else
return KStream.theEmptyStream;
}
/// <summary>
/// Write side of the pair: copies the bound argument into z113329 for later reads by
/// GetCurrentInput.
/// </summary>
public Flowable StoreInputItem(Environment env, Globals globals)
{ 
  return
  env.setVariable(Symbols.z113329, env.lookupVariable(Symbols.z113333));
}
/// <summary>
/// Continuation entry used by GenericInternalFunction; label 0 gets the rest list, environment and
/// globals from state and the frame from arg.
/// </summary>
public override Flowable call(int label,object[] state, Sexp arg)
{
Flowable result = null;
switch (label)
{
case 0:
result = MatchSegmentPrefix((Compound)(state[0]),(Frame)(arg),(Environment)(state[1]),(Globals)(state[2]));break;

}
return result;
}
private int closureid = 0;
/// <summary>
/// The id fixes which of the four behaviours apply performs; it is never changed after
/// construction.
/// </summary>
public PatternRuleClosure(int cid, Environment env, Globals globals) : base(env){ closureid = cid; }
/// <summary>
/// Each id matches args into a frame and, on success, runs its body in env extended by that frame's
/// head. An id outside 0 to 3 leaves both cframe and result null, so null is returned.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
Flowable result = null;
Flowable cframe = null;
switch(closureid) {case 3:
{cframe = BindSingleItem(args, env, globals);
if(cframe != KStream.theEmptyStream) result = RunRuleSet(env.adjoin((Frame)cframe.getHead()), globals);
}
break;
case 2:
{cframe = MatchLiteralSymbol(args, env, globals);
if(cframe != KStream.theEmptyStream) result = ExpandRuleList(env.adjoin((Frame)cframe.getHead()), globals);
}
break;
case 1:
{if(args == Compound.nil) {
cframe = PairFrame.nil;
result = GetCurrentInput(env.adjoin((Frame)cframe.getHead()), globals);
} else cframe = KStream.theEmptyStream;
}
break;
case 0:
{cframe = BindInputItem(args, env, globals);
if(cframe != KStream.theEmptyStream) result = StoreInputItem(env.adjoin((Frame)cframe.getHead()), globals);
}
break;
}
// On a failed match, m12790 as exp yields the empty stream, any other symbol is returned as the
// result, and anything else raises OutOfTheLanguageException.
if(cframe == KStream.theEmptyStream)
if(exp == Symbols.m12790) result = KStream.theEmptyStream;
else if(exp is SymbolAtom)
result = exp;
else
throw new OutOfTheLanguageException(exp);
return result;
}
}
}
