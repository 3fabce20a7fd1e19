/*
 * Constructs a type constructor whose body fills its environment with named closures and values in
 * a fixed order. Each closure is built from a class plus an integer id that selects its behaviour,
 * and all of them share the same env and globals. The closures look names up only when applied, so
 * state one of them writes, such as m2644 or m2648, is visible to the others in that environment.
 * Building the constructor registers it under z12765, and its match accepts only an empty argument
 * list.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures6
{
    [Serializable()]
    public class PreludeConstructor : TypeConstructor 
    {
        public override void execbody(Environment env, Globals globals) 
        {
            // ValueBindingClosure2 ids 0 to 3 follow: z12641 writes m2644, m2654 returns FALSE,
            // z12657 reads m2648 and m2660 writes it, so the last two act as a getter and setter
            // pair.
            env.defineVariable(KnownSymbols.z12641, ((Flowable) (new ValueBindingClosure2(0, env, globals))));
            // These aliases copy the current values of z12649, z12651 and z12653, so those names
            // must already be bound when execbody runs; m2648 is later read and written, and m2650
            // written, by closures defined below.
            env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
            env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
            env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
            env.defineVariable(KnownSymbols.m2654, ((Flowable) (new ValueBindingClosure2(1, env, globals))));
            env.defineVariable(KnownSymbols.z12657, ((Flowable) (new ValueBindingClosure2(2, env, globals))));
            env.defineVariable(KnownSymbols.m2660, ((Flowable) (new ValueBindingClosure2(3, env, globals))));
            // TypeCheckClosure3: z12667 and m2678 return m2644, m2670 calls m2672 with no
            // arguments, and z12681 writes m2650 after a z12689 type check.
            env.defineVariable(KnownSymbols.z12667, ((Flowable) (new TypeCheckClosure3(0, env, globals))));
            env.defineVariable(KnownSymbols.m2670, ((Flowable) (new TypeCheckClosure3(1, env, globals))));
            env.defineVariable(KnownSymbols.m2678, ((Flowable) (new TypeCheckClosure3(2, env, globals))));
            env.defineVariable(KnownSymbols.z12681, ((Flowable) (new TypeCheckClosure3(3, env, globals))));
            env.defineVariable(KnownSymbols.m2690, ((Flowable) (new m3202(0, env, globals))));
            env.defineVariable(KnownSymbols.z12693, ((Flowable) (new m3202(1, env, globals))));
            env.defineVariable(KnownSymbols.z12699, ((Flowable) (new m3202(2, env, globals))));
            env.defineVariable(KnownSymbols.m2702, ((Flowable) (new m3202(3, env, globals))));
            env.defineVariable(KnownSymbols.z12709, ((Flowable) (new m3216(0, env, globals))));
            env.defineVariable(KnownSymbols.z12719, ((Flowable) (new m3216(2, env, globals))));
            env.defineVariable(KnownSymbols.m2722, ((Flowable) (new m3216(3, env, globals))));
            env.defineVariable(KnownSymbols.m2722, ((Flowable) (new z13229(0, env, globals))));
            env.defineVariable(KnownSymbols.z12731, ((Flowable) (new z13229(1, env, globals))));
            env.defineVariable(KnownSymbols.z12735, ((Flowable) (Globals.FALSE)));
            // m2736 is applied here, during execbody, to an empty argument list; its result
            // becomes m2644, the value that the readers defined above return when they are called
            // later.
            env.defineVariable(KnownSymbols.m2644, ((Flowable) (env.lookupVariable(KnownSymbols.m2736).apply((Compound) Compound.nil, (Flowable) null, globals))));
            env.defineVariable(KnownSymbols.z12737, ((Flowable) (new z13229(2, env, globals))));
            env.defineVariable(KnownSymbols.z12741, ((Flowable) (Globals.TRUE)));
            env.defineVariable(KnownSymbols.m2742, ((Flowable) (new z13229(3, env, globals))));
            env.defineVariable(KnownSymbols.m2756, ((Flowable) (new m3242(0, env, globals))));
            env.defineVariable(KnownSymbols.m2766, ((Flowable) (new m3242(1, env, globals))));
            env.defineVariable(KnownSymbols.m2766, ((Flowable) (new m3242(2, env, globals))));
            env.defineVariable(KnownSymbols.m2766, ((Flowable) (new m3242(3, env, globals))));
            env.defineVariable(KnownSymbols.m2766, ((Flowable) (new CollectSolutionsClosure(0, env, globals))));
            env.defineVariable(KnownSymbols.m2766, ((Flowable) (new CollectSolutionsClosure(1, env, globals))));
            env.defineVariable(KnownSymbols.z12819, ((Flowable) (new CollectSolutionsClosure(2, env, globals))));
            ((Sexp) Compound.nil).forceAllSolutions();
            // Calls z12737 with a one-element list holding m2644 and forces all of its solutions
            // now, so this step must come after both of the definitions it uses.
            env.lookupVariable(KnownSymbols.z12737).apply((Flowable) env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable) Compound.nil), (Flowable) null, globals).forceAllSolutions();
            env.defineVariable(KnownSymbols.z12839, ((Flowable) (new CollectSolutionsClosure(3, env, globals))));
            env.defineVariable(KnownSymbols.z12843, ((Flowable) (new BooleanQueryClosure(0, env, globals))));
            env.defineVariable(KnownSymbols.z12759, ((Flowable) (new BooleanQueryClosure(1, env, globals))));
            env.defineVariable(KnownSymbols.z12713, ((Flowable) (new BooleanQueryClosure(2, env, globals))));
            env.defineVariable(KnownSymbols.z12713, ((Flowable) (new BooleanQueryClosure(3, env, globals))));
            env.defineVariable(KnownSymbols.z12713, ((Flowable) (new SolutionClosure2(0, env, globals))));
        }
        /// <summary>
        /// The constructor already binds the new instance under z12765; this also binds it under
        /// functor and returns defineVariable's result.
        /// </summary>
        public static Flowable RegisterTypeConstructor(SymbolAtom functor, Environment env, Globals globals) => env.defineVariable(functor, ((Flowable) (new PreludeConstructor(env, globals))));
        /// <summary>
        /// An empty argument list gives the empty frame, a match with no bindings; any other list
        /// gives the empty stream, meaning no match.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals) 
        {
            Frame frame = PairFrame.nil;
            if (exp == Compound.nil)
                return frame;
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Stores env and globals in fields, sets type to z12765 and binds that symbol to this
        /// instance in e, so constructing one rebinds z12765.
        /// </summary>
        public PreludeConstructor(Environment e, Globals g)  : base(KnownSymbols.z13305)
        {
            env = e;
            globals = g;
            type = KnownSymbols.z12765;
            e.defineVariable(KnownSymbols.z12765, ((Flowable) (this)));
        }
    }
}
