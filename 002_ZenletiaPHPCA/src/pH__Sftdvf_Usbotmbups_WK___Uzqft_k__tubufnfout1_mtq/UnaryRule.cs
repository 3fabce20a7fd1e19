/*
 * Defines a type constructor whose match accepts any compound expression. It does this by binding
 * the whole expression, wrapped in a SegmentAtom, under m13254 in a single frame. When its body
 * runs, it installs two UnaryRuleClosure instances whose ids select their behaviour.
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
public class UnaryRule : TypeConstructor
{
 public static Flowable Define(SymbolAtom functor,Environment env,Globals globals)
 {
  // Registers a fresh instance under functor and returns whatever defineVariable returns.
  return env.defineVariable(functor, new UnaryRule(env,globals));
 }
 public UnaryRule(Environment e, Globals g) : base(Symbols.m12870)
 {
  env = e;
  globals = g;
  type =Symbols.m13926;
  // The instance is also bound under its own type symbol m13926, so constructing one has a side
  // effect on e.
  e.defineVariable(Symbols.m13926, this);
 }
 public override void execbody(Environment env, Globals globals)
 {
  // Ids 0 and 2 are the entry points; ids 1 and 3 are only created inside those closures' bodies.
  env.defineVariable(Symbols.m12538, new UnaryRuleClosure(0, env, globals));
  env.defineVariable(Symbols.z112543, new UnaryRuleClosure(2, env, globals));
 }
 public override Flowable match(Compound exp, Environment env, Globals globals)
 {
  Frame cframe = PairFrame.nil;
  return MatchSegment(exp, exp, cframe, env, globals);
 }
 public Flowable MatchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
 {
// Always yields exactly one frame, so matching never fails here.
cframe = cframe.addBinding(new Binding(Symbols.m13254, new SegmentAtom(exp, Compound.nil)));return cframe;
 }
}
}
