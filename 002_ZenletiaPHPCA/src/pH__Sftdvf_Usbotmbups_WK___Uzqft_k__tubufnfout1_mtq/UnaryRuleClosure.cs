/*
 * Implements one closure class whose closureid picks one of four match/evaluate pairs. apply
 * matches the argument list into a frame, then runs the chosen body in the closure's environment
 * adjoined with that frame. Bodies 0 and 2 build closures with ids 1 and 3 and pass them, with the
 * value of m13254, to z112781. Those inner closures capture the adjoined environment, so bindings
 * made by the outer match stay visible to them. If matching fails, apply falls back on the exp
 * argument instead.
 */
using System;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;

[Serializable]
public class UnaryRuleClosure : ClosureAtom
{
 /// <summary>
 /// Set once in the constructor; apply handles ids 0 to 3.
 /// </summary>
 private int closureid = 0;
 public UnaryRuleClosure(int cid, Environment env, Globals globals) :
  base (env)
 {
  closureid = cid;
 }
 public Flowable MatchArgs2(Compound exp, Environment env, Globals globals)
 {
  Frame cframe = PairFrame.nil;
  // Exactly one argument is accepted: (a) matches, while () and (a b) give the empty stream.
  if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
  {
   // Unlike the other matchers, id 2 also requires its single argument to pass the m12550 type
   // test.
   if (AMHelper.isType(Symbols.m12550,exp.car,env,globals))
    cframe = cframe.addBinding(new Binding(Symbols.m12548, (Flowable)exp.car));
   else
    return KStream.theEmptyStream;
   return cframe;
  } else
    return KStream.theEmptyStream;
 }
 /// <summary>
 /// The z112781 call is forced only for its effects, and its results are discarded; the value
 /// returned comes from calling z112545 with no arguments.
 /// </summary>
 public Flowable EvalBody2(Environment env, Globals globals)
 {
  (env.lookupVariable(Symbols.z112781).apply(new UnaryRuleClosure(3,env,globals).crossCons((env.lookupVariable(Symbols.m13254)).crossCons(Compound.nil)), null , globals)).forceAllSolutions();/* <-- is a guard*/
  return env.lookupVariable(Symbols.z112545).apply(Compound.nil, null , globals);
 }
 public Flowable MatchArgs3(Compound exp, Environment env, Globals globals)
 {
  Frame cframe = PairFrame.nil;
  if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
  {
   cframe = cframe.addBinding(new Binding(Symbols.m13230, (Flowable)exp.car));/* No Filter*/
   return cframe;
  } else
    return KStream.theEmptyStream;
 }
 public Flowable EvalBody3(Environment env, Globals globals)
 {
  // m12548 is not bound by MatchArgs3; it resolves through the environment captured when EvalBody2
  // created this closure, which holds MatchArgs2's binding.
  return env.lookupVariable(Symbols.z113267).apply((env.lookupVariable(Symbols.m13230)).crossCons((env.lookupVariable(Symbols.m12548)).crossCons(Compound.nil)), null , globals);
 }
 public Flowable MatchArgs0(Compound exp, Environment env, Globals globals)
 {
  Frame cframe = PairFrame.nil;
  if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
  {
   cframe = cframe.addBinding(new Binding(Symbols.m13264, (Flowable)exp.car));/* No Filter*/
   return cframe;
  } else
    return KStream.theEmptyStream;
 }
 public Flowable EvalBody0(Environment env, Globals globals)
 {
  // The z113257 and z113261 calls on m12838 bracket the main step, and each is forced to
  // completion before the next line runs.
  MUtils.the_sexecuting(Symbols.z113257,env.lookupVariable(Symbols.m12838)).apply(Compound.nil, null , globals).forceAllSolutions();/* <-- is a guard*/
  ((Sexp)env.defineVariable(Symbols.z113227, (env.lookupVariable(Symbols.z112905)).apply((env.lookupVariable(Symbols.z112781)).apply((new UnaryRuleClosure(1,env,globals)).crossCons((env.lookupVariable(Symbols.m13254)).crossCons(Compound.nil)), null , globals).crossAppend(Compound.nil), null , globals))).forceAllSolutions();/* <-- is a guard*/
  MUtils.the_sexecuting(Symbols.z113261,env.lookupVariable(Symbols.m12838)).apply(Compound.nil, null , globals).forceAllSolutions();/* <-- is a guard*/
  // The value is read back from the z113227 binding made two lines above, which holds z112905
  // applied to z112781's results.
  return env.lookupVariable(Symbols.z113227);
 }
 public Flowable MatchArgs1(Compound exp, Environment env, Globals globals)
 {
  Frame cframe = PairFrame.nil;
  if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
  {
   cframe = cframe.addBinding(new Binding(Symbols.z113219, (Flowable)exp.car));/* No Filter*/
   return cframe;
  } else
    return KStream.theEmptyStream;
 }
 public Flowable EvalBody1(Environment env, Globals globals)
 {
  // Receives each item z112781 passes in when it was given the id 1 closure in EvalBody0.
  return env.lookupVariable(Symbols.z113207).apply((env.lookupVariable(Symbols.z113219)).crossCons(Compound.nil), null , globals);
 }
 public override Flowable apply(Compound args, Flowable exp, Globals globals)
 {
  Flowable mexpret = null;
  Flowable cframe  = null;
  switch (closureid)
  {
   case 3:
    cframe = MatchArgs3(args, env, globals);
    if (cframe != KStream.theEmptyStream)
     mexpret = EvalBody3(env.adjoin((Frame)cframe.getHead()), globals);
   break;
  case 1:
    cframe = MatchArgs1(args, env, globals);
    if (cframe != KStream.theEmptyStream)
     mexpret = EvalBody1(env.adjoin((Frame)cframe.getHead()), globals);
   break;
  case 2:
    cframe = MatchArgs2(args, env, globals);
    if (cframe != KStream.theEmptyStream)
     mexpret = EvalBody2(env.adjoin((Frame)cframe.getHead()), globals);
   break;
  case 0:
    cframe = MatchArgs0(args, env, globals);
    if (cframe != KStream.theEmptyStream)
     mexpret = EvalBody0(env.adjoin((Frame)cframe.getHead()), globals);
   break;
  }
  // On a failed match, the empty stream is returned if exp is m12790, and exp itself if it is a
  // symbol; anything else throws OutOfTheLanguageException.
  if (cframe == KStream.theEmptyStream)
   if (exp == Symbols.m12790)
    mexpret = KStream.theEmptyStream;
   else
    if (exp is SymbolAtom)
     mexpret = exp;
    else
     throw new OutOfTheLanguageException(exp);
  return mexpret;
 }
}
}
