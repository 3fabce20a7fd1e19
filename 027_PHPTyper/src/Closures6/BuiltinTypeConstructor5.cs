/*
 * Registers a type constructor and, when its body runs, fills its environment with numbered rule
 * closures, copied values and the TRUE and FALSE constants. DefineTypeConstructor creates the
 * instance, which registers itself under z12765 and is also defined under the given functor.
 * execbody then binds VariableRules, PairRules, AssignmentClosure4, TypeGuardClosure4,
 * DefinitionClosure2, TypingClosure2, CachedLookupClosure and SequenceMatchClosure instances, each
 * picked out by a small integer id. Partway through, the body computes m2644 and runs the
 * DefinitionClosure2 bound under z12737 on it, so the order of the definitions matters. match
 * accepts only an empty argument list.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.illformedness;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.unifier;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
[Serializable]
public class BuiltinTypeConstructor5 : TypeConstructor
{
  /// <summary>
  /// Constructs the instance with env and globals and defines it under functor. Because the
  /// constructor has already defined it under z12765, one call leaves it bound under two names. The
  /// Flowable that defineVariable gives back is returned unchanged.
  /// </summary>
  public static Flowable DefineTypeConstructor(SymbolAtom functor, Environment env, Globals globals) {
    return env.defineVariable (functor, new BuiltinTypeConstructor5 (env, globals));
  }
  public override void execbody(Environment env, Globals globals) {
    env.defineVariable (KnownSymbols.z12641, new VariableRules (0, env, globals));
    // Binds m2648 to the value z12649 has at this point, so z12649 must already be defined in env
    // when execbody runs; the same holds for the next two lines.
    env.defineVariable (KnownSymbols.m2648, env.lookupVariable (KnownSymbols.z12649));
    env.defineVariable (KnownSymbols.m2650, env.lookupVariable (KnownSymbols.z12651));
    env.defineVariable (KnownSymbols.m2652, env.lookupVariable (KnownSymbols.z12653));
    // The integer passed to each closure becomes its closureid, which picks the rule its apply
    // runs. For example, VariableRules id 0 stores its single argument into m2644, and id 3
    // returns m2644.
    env.defineVariable (KnownSymbols.z12657, new VariableRules (1, env, globals));
    env.defineVariable (KnownSymbols.m2660, new VariableRules (2, env, globals));
    env.defineVariable (KnownSymbols.z12667, new VariableRules (3, env, globals));
    env.defineVariable (KnownSymbols.m2670, new PairRules (0, env, globals));
    env.defineVariable (KnownSymbols.m2678, new PairRules (1, env, globals));
    env.defineVariable (KnownSymbols.z12681, new PairRules (2, env, globals));
    env.defineVariable (KnownSymbols.m2690, new PairRules (3, env, globals));
    env.defineVariable (KnownSymbols.z12693, new AssignmentClosure4 (0, env, globals));
    env.defineVariable (KnownSymbols.z12699, new AssignmentClosure4 (1, env, globals));
    env.defineVariable (KnownSymbols.m2702, new AssignmentClosure4 (2, env, globals));
    env.defineVariable (KnownSymbols.z12709, new AssignmentClosure4 (3, env, globals));
    env.defineVariable (KnownSymbols.z12719, new TypeGuardClosure4 (0, env, globals));
    env.defineVariable (KnownSymbols.m2722, new TypeGuardClosure4 (1, env, globals));
    env.defineVariable (KnownSymbols.m2722, new TypeGuardClosure4 (2, env, globals));
    env.defineVariable (KnownSymbols.z12731, new TypeGuardClosure4 (3, env, globals));
    env.defineVariable (KnownSymbols.z12735, Globals.FALSE);
    // m2644 receives the result of applying m2736 to no arguments, so m2736 must be defined before
    // execbody runs. VariableRules ids 0 and 3 and PairRules id 1 later write or read this value.
    env.defineVariable (KnownSymbols.m2644, env.lookupVariable (KnownSymbols.m2736).apply (Compound.nil, null, globals));
    env.defineVariable (KnownSymbols.z12737, new DefinitionClosure2 (0, env, globals));
    env.defineVariable (KnownSymbols.z12741, Globals.TRUE);
    env.defineVariable (KnownSymbols.m2742, new DefinitionClosure2 (1, env, globals));
    env.defineVariable (KnownSymbols.m2756, new DefinitionClosure2 (2, env, globals));
    env.defineVariable (KnownSymbols.m2766, new DefinitionClosure2 (3, env, globals));
    env.defineVariable (KnownSymbols.m2766, new TypingClosure2 (0, env, globals));
    env.defineVariable (KnownSymbols.m2766, new TypingClosure2 (1, env, globals));
    env.defineVariable (KnownSymbols.m2766, new TypingClosure2 (2, env, globals));
    env.defineVariable (KnownSymbols.m2766, new TypingClosure2 (3, env, globals));
    env.defineVariable (KnownSymbols.z12819, new CachedLookupClosure (0, env, globals));
    env.defineVariable (KnownSymbols.m2654, new CachedLookupClosure (1, env, globals));
    env.lookupVariable (KnownSymbols.z12737).apply (env.lookupVariable (KnownSymbols.m2644).crossCons (Compound.nil), null, globals).forceAllSolutions ();
    env.defineVariable (KnownSymbols.z12839, new CachedLookupClosure (2, env, globals));
    env.defineVariable (KnownSymbols.z12843, new CachedLookupClosure (3, env, globals));
    env.defineVariable (KnownSymbols.z12759, new SequenceMatchClosure (0, env, globals));
    env.defineVariable (KnownSymbols.z12713, new SequenceMatchClosure (1, env, globals));
    env.defineVariable (KnownSymbols.z12713, new SequenceMatchClosure (2, env, globals));
    env.defineVariable (KnownSymbols.z12713, new SequenceMatchClosure (3, env, globals));
  }
  /// <summary>
  /// Succeeds only for an empty argument list, returning an empty frame as the single match. Any
  /// argument yields the empty stream, meaning no match.
  /// </summary>
  public override Flowable match(Compound exp, Environment env, Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp == Compound.nil) {
      return frame;
    } else {
      return KStream.theEmptyStream;
    }
  }
  /// <summary>
  /// Passes z16253 to the base constructor, stores e and g for later use, sets type to z12765 and
  /// defines this instance under z12765 in e.
  /// </summary>
  public BuiltinTypeConstructor5(Environment e, Globals g) : base (KnownSymbols.z16253) {
    env = e;
    globals = g;
    type = KnownSymbols.z12765;
    e.defineVariable (KnownSymbols.z12765, this);
  }
}
} // of namespace PHPTyper.Closures6
