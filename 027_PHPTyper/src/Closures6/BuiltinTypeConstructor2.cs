/*
 * Installs a type constructor whose execbody fills its environment with the rule closures used for
 * typing and then runs one of them once. Each closure class is instantiated several times with ids
 * 0 to 3, and the id picks its behaviour. Some bindings read values already in env, so the
 * statement order in execbody matters. match accepts only an empty argument list.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

namespace PHPTyper.Closures6 {
[System.Serializable()]
	public class BuiltinTypeConstructor2 : TypeConstructor {
		
		/// <summary>
		/// Binds functor in env to a new instance. The constructor has already bound the same
		/// instance under z12765, so the instance ends up under both symbols.
		/// </summary>
		public static Flowable DefineType (SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor,
				(Flowable) new BuiltinTypeConstructor2(env, globals));
		}
		
		public override void execbody (Environment env, Globals globals)
		{		
 
						env.defineVariable (KnownSymbols.z12641, (Flowable)
							new LiteralRuleAtom (0, env, globals));
						// These aliases take the values that z12649, z12651 and z12653 have when
						// these lines run, so those symbols must be defined before execbody.
						env.defineVariable(KnownSymbols.m2648,
							env.lookupVariable(KnownSymbols.z12649));
						env.defineVariable(KnownSymbols.m2650,
							env.lookupVariable(KnownSymbols.z12651));
						env.defineVariable(KnownSymbols.m2652,
							env.lookupVariable(KnownSymbols.z12653));

						// Every closure receives the same env. A value one closure assigns, such
						// as m2644 or m2648, is therefore what the others later read.
						env.defineVariable (KnownSymbols.m2654, (Flowable)
							new LiteralRuleAtom (1, env, globals));
							
						env.defineVariable (KnownSymbols.z12657, (Flowable)
							new LiteralRuleAtom (2, env, globals));
							
						env.defineVariable (KnownSymbols.m2660, (Flowable)
							new LiteralRuleAtom (3, env, globals));


						env.defineVariable (KnownSymbols.z12667, (Flowable)
							new TypeRuleAtom (0, env, globals));

						env.defineVariable (KnownSymbols.m2670, (Flowable)
							new TypeRuleAtom (1, env, globals));

						env.defineVariable (KnownSymbols.m2678, (Flowable)
							new TypeRuleAtom (2, env, globals));

						env.defineVariable (KnownSymbols.z12681, (Flowable)
							new TypeRuleAtom (3, env, globals));


						env.defineVariable (KnownSymbols.m2690, (Flowable)
							new DeclarationTypeRules (0, env, globals));

						env.defineVariable (KnownSymbols.z12693, (Flowable)
							new DeclarationTypeRules (1, env, globals));

						env.defineVariable (KnownSymbols.z12699, (Flowable)
							new DeclarationTypeRules (2, env, globals));

						env.defineVariable (KnownSymbols.m2702, (Flowable)
							new DeclarationTypeRules (3, env, globals));



						env.defineVariable (KnownSymbols.z12709, (Flowable)
							new VariableTypeRules (0, env, globals));

						env.defineVariable (KnownSymbols.z12719, (Flowable)
							new VariableTypeRules (2, env, globals));

						env.defineVariable (KnownSymbols.m2722, (Flowable)
							new VariableTypeRules (3, env, globals));



						env.defineVariable (KnownSymbols.m2722, (Flowable)
							new FunctionTypeRules (0, env, globals));

						env.defineVariable (KnownSymbols.z12731, (Flowable)
							new FunctionTypeRules (1, env, globals));

						env.defineVariable(KnownSymbols.z12735,
							(Flowable) Globals.FALSE);

						// Calls the procedure bound to m2736 with no arguments and stores its
						// result as m2644. This has to come before the call near the end, which
						// reads m2644.
						env.defineVariable(KnownSymbols.m2644,
							env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals));

						env.defineVariable (KnownSymbols.z12737, (Flowable)
							new FunctionTypeRules (2, env, globals));
							
						env.defineVariable(KnownSymbols.z12741,
							(Flowable) Globals.TRUE);

						env.defineVariable (KnownSymbols.m2742, (Flowable)
							new FunctionTypeRules (3, env, globals));

						env.defineVariable (KnownSymbols.m2756, (Flowable)
							new DispatchClosure (0, env, globals));

						env.defineVariable (KnownSymbols.m2766, (Flowable)
							new DispatchClosure (1, env, globals));

						env.defineVariable (KnownSymbols.m2766, (Flowable)
							new DispatchClosure (2, env, globals));

						env.defineVariable (KnownSymbols.m2766, (Flowable)
							new DispatchClosure (3, env, globals));


						env.defineVariable (KnownSymbols.m2766, (Flowable)
							new z14967 (0, env, globals));

						env.defineVariable (KnownSymbols.m2766, (Flowable)
							new z14967 (1, env, globals));

						env.defineVariable (KnownSymbols.z12819, (Flowable)
							new z14967 (2, env, globals));

		
						((Sexp)Compound.nil).forceAllSolutions();
										
						// Runs the closure bound to z12737 (FunctionTypeRules id 2, defined above)
						// once, with the current m2644 consed onto nil. It then forces all of its
						// solutions before the remaining bindings are made.
						env.lookupVariable(KnownSymbols.z12737).apply(
							env.lookupVariable(KnownSymbols.m2644).crossCons(
							(Flowable)Compound.nil), null,
							globals).forceAllSolutions();


						env.defineVariable (KnownSymbols.z12839, (Flowable)
							new z14967 (3, env, globals));


						env.defineVariable (KnownSymbols.z12843, (Flowable)
							new z14997 (0, env, globals));

						env.defineVariable (KnownSymbols.z12759, (Flowable)
							new z14997 (1, env, globals));

						env.defineVariable (KnownSymbols.z12713, (Flowable)
							new z14997 (2, env, globals));

						env.defineVariable (KnownSymbols.z12713, (Flowable)
							new z14997 (3, env, globals));


						env.defineVariable (KnownSymbols.z12713, (Flowable)
							new z15011 (0, env, globals));

						
 				}
		
		/// <summary>
		/// A nil argument list yields an empty frame, which is a match with no bindings. Anything
		/// else yields the empty stream, meaning no match.
		/// </summary>
		public override Flowable match (Compound exp, Environment env, Globals globals) {
			Frame currentFrame = PairFrame.nil;
			if (exp == Compound.nil)
			return currentFrame;
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Passes z14999 to the base and records env and globals for execbody. It sets type to
		/// z12765 and binds this instance under z12765 in e, so constructing an instance has that
		/// effect even without DefineType.
		/// </summary>
		public BuiltinTypeConstructor2 (Environment e, Globals g): base (KnownSymbols.z14999) {
			env = e; globals = g;
			type = KnownSymbols.z12765;
			e.defineVariable(KnownSymbols.z12765, (Flowable) this);
		}
	}

}
