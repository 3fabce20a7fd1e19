/*
 * Defines a type constructor that registers itself in an environment and, when its body runs,
 * fills that environment with rule objects and values. `DefineBuiltinType` builds the constructor,
 * which binds itself under `SymbolTable2.z17993`, and also binds it under the given functor.
 * `execbody` then defines variables bound to closure objects such as `ValueAssignmentAtom` and
 * `TypedDeclarationAtom`, each given an id that picks its behaviour. These closures share `env`
 * with the constructor and read or overwrite variables defined here, such as `z17997`, `z18001`
 * and `z18003`, so those variables must be defined before any closure that uses them is applied.
 */
using System;


namespace PHPTyper.Closures8
{
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.objectsystem;
    using Zenletia.Kablok.Runtime.matcher.patchers;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.exceptions;

    /// <summary>
    /// A type constructor.
    /// </summary>
    [Serializable]
    public class BuiltinTypeConstructor : TypeConstructor
    {
        public static Flowable DefineBuiltinType(SymbolAtom functor, Environment env, Globals globals)
        {
			// After this call the same instance can be reached both under `functor` and under
			// `z17993`, which the constructor binds; the result is whatever `defineVariable`
			// returns.
			return env.defineVariable(functor,new BuiltinTypeConstructor(env, globals));
        }

        /// <summary>
        /// Execute the body of the type constructor.
        /// </summary>
		public override void execbody(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z17997, env.lookupVariable(SymbolTable2.z18085).apply(Compound.nil,null,globals));
            env.defineVariable(SymbolTable2.m7994, new ValueAssignmentAtom(0, env, globals));
            // These three variables start as aliases of existing values; they must exist before
            // closures that call `setVariable` on them, such as `ValueAssignmentAtom` id 3 for
            // `z18001`, are applied.
            env.defineVariable(SymbolTable2.z18001, env.lookupVariable(SymbolTable2.m8002));
            env.defineVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8004));
            env.defineVariable(SymbolTable2.z18005, env.lookupVariable(SymbolTable2.m8006));
            env.defineVariable(SymbolTable2.z18007, new ValueAssignmentAtom(1, env, globals));
            env.defineVariable(SymbolTable2.m8010, new ValueAssignmentAtom(2, env, globals));
            env.defineVariable(SymbolTable2.z18013, new ValueAssignmentAtom(3, env, globals));
            env.defineVariable(SymbolTable2.z18023, new TypedDeclarationAtom(0, env, globals));
            env.defineVariable(SymbolTable2.z18031, new TypedDeclarationAtom(1, env, globals));
            env.defineVariable(SymbolTable2.m8148, new TypedDeclarationAtom(2, env, globals));
            env.defineVariable(SymbolTable2.m8034, new TypedDeclarationAtom(3, env, globals));
            env.defineVariable(SymbolTable2.z18043, new DefinitionRule(0, env, globals));
            env.defineVariable(SymbolTable2.m8046, new DefinitionRule(1, env, globals));
            env.defineVariable(SymbolTable2.z18103, new DefinitionRule(2, env, globals));
            env.defineVariable(SymbolTable2.m8052, new DefinitionRule(3, env, globals));
            env.defineVariable(SymbolTable2.z18055, new PatternRule(0, env, globals));
            env.defineVariable(SymbolTable2.m8062, new PatternRule(1, env, globals));
            env.defineVariable(SymbolTable2.z18151, new PatternRule(3, env, globals));
            env.defineVariable(SymbolTable2.m8156, new TypeCheckRule(0, env, globals));
            env.defineVariable(SymbolTable2.z18071, new TypeCheckRule(1, env, globals));
            env.defineVariable(SymbolTable2.z18159, new TypeCheckRule(2, env, globals));
            env.defineVariable(SymbolTable2.z18159, new TypeCheckRule(3, env, globals));
            env.defineVariable(SymbolTable2.m8074, new PairBindingRule(0, env, globals));
            env.defineVariable(SymbolTable2.z18081, new PairBindingRule(1, env, globals));
            env.defineVariable(SymbolTable2.m8084, Globals.FALSE);
            env.lookupVariable(SymbolTable2.m7994).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(Compound.nil), null, globals).forceAllSolutions();
            // The single-element argument list is built on first use and cached in
            // `Literals.SavedCompoundTwo`, so later runs reuse the same `Compound`.
            env.defineVariable(SymbolTable2.z18207, env.lookupVariable(SymbolTable2.z18473).apply((Compound)(Literals.SavedCompoundTwo != null ? Literals.SavedCompoundTwo : Literals.SavedCompoundTwo = new Compound((Sexp)Literals.EmptyString,Compound.nil)),null,globals));
            env.defineVariable(SymbolTable2.m8298, Globals.FALSE);
            env.defineVariable(SymbolTable2.z18299, env.lookupVariable(SymbolTable2.z18301).apply(Compound.nil,null,globals));
            env.defineVariable(SymbolTable2.m8020, new PairBindingRule(2, env, globals));
            env.defineVariable(SymbolTable2.m8308, Globals.FALSE);
            env.defineVariable(SymbolTable2.z18309, new PairBindingRule(3, env, globals));
            env.defineVariable(SymbolTable2.m8314, MUtils.the_sexecuting(SymbolTable2.z18311,env.lookupVariable(SymbolTable2.z18207)));
            env.defineVariable(SymbolTable2.m8300, env.lookupVariable(SymbolTable2.z17909).apply(Compound.nil,null,globals));
            env.defineVariable(SymbolTable2.z17943, new PredicateClosure(0, env, globals));
            env.defineVariable(SymbolTable2.z17943, new PredicateClosure(1, env, globals));
            env.defineVariable(SymbolTable2.z17943, new PredicateClosure(2, env, globals));
            env.defineVariable(SymbolTable2.z17957, new PredicateClosure(3, env, globals));
            env.defineVariable(SymbolTable2.m8338, new SequenceClosure(0, env, globals));
        }

        /// <summary>
        /// A pattern-matching closure that accepts only an empty argument list.
        /// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            // An empty argument list matches with an empty binding frame; any other list yields
            // the empty stream, meaning no match.
            Frame frame = PairFrame.nil;
            if(exp == Compound.nil) return frame;
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// `env` and `globals` are kept for later use, and the constructor binds itself into `e`
        /// under its type symbol before returning.
        /// </summary>
        public BuiltinTypeConstructor(Environment e,Globals g)
            : base(SymbolTable2.m8502)
        {
            env = e;
            globals = g;
            type = SymbolTable2.z17993;
            e.defineVariable(SymbolTable2.z17993, (Flowable)this);
        }
    }
}
