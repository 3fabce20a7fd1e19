/*
 * Builds the environment for a type constructor that takes no arguments. The constructor binds the
 * instance under z12765, and execbody fills the same environment with closures from this folder,
 * with aliases and with boolean flags. Every closure captures that one env, so a value written
 * with setVariable by VariableClosure4 or TypeCheckClosure2 is the value the other closures read.
 * Partway through, execbody runs z12737 once over the current m2644 value.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace PHPTyper.Closures6
{
    [System.Serializable]
    public class BuiltinTypeConstructor4 : TypeConstructor
    {
        /// <summary>
        /// Binds functor to a new instance. The constructor has already bound that same instance
        /// under z12765, so it can be reached under both names.
        /// </summary>
        public static Flowable DefineTypeConstructor(SymbolAtom functor, Environment env, Globals globals) { return env.defineVariable(functor, new BuiltinTypeConstructor4(env, globals)); }
        public override void execbody(Environment env, Globals globals)
        {
            env.defineVariable(KnownSymbols.z12641, new VariableClosure4(0, env, globals));
            // These three entries copy the current values of z12649, z12651 and z12653, which must
            // already be bound when execbody runs. VariableClosure4 later reads and sets m2648,
            // and TypeCheckClosure2 does the same with m2650.
            env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
            env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
            env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
            env.defineVariable(KnownSymbols.z12657, new VariableClosure4(1, env, globals));
            env.defineVariable(KnownSymbols.m2660, new VariableClosure4(2, env, globals));
            env.defineVariable(KnownSymbols.z12667, new VariableClosure4(3, env, globals));
            env.defineVariable(KnownSymbols.m2670, new TypeCheckClosure2(0, env, globals));
            env.defineVariable(KnownSymbols.m2678, new TypeCheckClosure2(1, env, globals));
            env.defineVariable(KnownSymbols.z12681, new TypeCheckClosure2(2, env, globals));
            env.defineVariable(KnownSymbols.m2690, new TypeCheckClosure2(3, env, globals));
            env.defineVariable(KnownSymbols.z12693, new VariableBindingClosure(0, env, globals));
            env.defineVariable(KnownSymbols.z12699, new VariableBindingClosure(1, env, globals));
            env.defineVariable(KnownSymbols.m2702, new VariableBindingClosure(2, env, globals));
            env.defineVariable(KnownSymbols.z12709, new VariableBindingClosure(3, env, globals));
            env.defineVariable(KnownSymbols.z12719, new TypeCheckClosure5(0, env, globals));
            env.defineVariable(KnownSymbols.m2722, new TypeCheckClosure5(1, env, globals));
            env.defineVariable(KnownSymbols.m2722, new TypeCheckClosure5(2, env, globals));
            env.defineVariable(KnownSymbols.z12731, new TypeCheckClosure5(3, env, globals));
            env.defineVariable(KnownSymbols.z12735, Globals.FALSE);
            // m2736 is not defined here, so it must already be bound. Calling it with no arguments
            // gives the starting m2644 value, which the closures defined above read and set.
            env.defineVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals));
            env.defineVariable(KnownSymbols.z12737, new FunctionTypeClosure(0, env, globals));
            env.defineVariable(KnownSymbols.z12741, Globals.TRUE);
            env.defineVariable(KnownSymbols.m2742, new FunctionTypeClosure(1, env, globals));
            env.defineVariable(KnownSymbols.m2756, new FunctionTypeClosure(2, env, globals));
            env.defineVariable(KnownSymbols.m2766, new FunctionTypeClosure(3, env, globals));
            env.defineVariable(KnownSymbols.m2766, new RuleClosure6(0, env, globals));
            env.defineVariable(KnownSymbols.m2766, new RuleClosure6(1, env, globals));
            env.defineVariable(KnownSymbols.m2766, new RuleClosure6(2, env, globals));
            env.defineVariable(KnownSymbols.m2766, new RuleClosure6(3, env, globals));
            env.defineVariable(KnownSymbols.z12819, new LookupClosure(0, env, globals));
            env.defineVariable(KnownSymbols.m2654, new LookupClosure(1, env, globals));
            // This call needs z12737 and m2644 to be defined first. It can only use the
            // definitions made up to this point, because z12839, z12843 and the ConditionRules
            // entries are added after it. The returned stream is forced in full.
            env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.defineVariable(KnownSymbols.z12839, new LookupClosure(2, env, globals));
            env.defineVariable(KnownSymbols.z12843, new LookupClosure(3, env, globals));
            // z12713, bound here to ConditionRules, is the symbol that ExecuteClosure passes to
            // MUtils.the_sexecuting.
            env.defineVariable(KnownSymbols.z12759, new ConditionRules(0, env, globals));
            env.defineVariable(KnownSymbols.z12713, new ConditionRules(1, env, globals));
            env.defineVariable(KnownSymbols.z12713, new ConditionRules(2, env, globals));
            env.defineVariable(KnownSymbols.z12713, new ConditionRules(3, env, globals));
        }
        /// <summary>
        /// Only nil matches, and it yields one empty frame. Any other argument list gives the empty
        /// stream.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        { Frame result = PairFrame.nil;
        if (exp == Compound.nil) return result;
        else return KStream.theEmptyStream;
        }
        /// <summary>
        /// The instance is bound under z12765 in e before any method can run on it.
        /// </summary>
        public BuiltinTypeConstructor4(Environment e, Globals g) : base(KnownSymbols.z16099)
        {
            env = e;
            globals = g;
            type = KnownSymbols.z12765;
            e.defineVariable(KnownSymbols.z12765, this);
        }
    }
}
