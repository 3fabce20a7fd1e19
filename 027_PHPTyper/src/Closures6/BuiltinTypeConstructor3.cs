/*
 * Installs a built-in type constructor into an evaluator environment and, when its body runs,
 * fills that environment with numbered closures, copied values and flags. Every closure is built
 * over the same environment, so a value one closure writes with setVariable is what another reads
 * back later. The body also runs two steps at once, setting z12735 to TRUE and applying z12737,
 * which fixes the order its definitions must keep. Matching accepts only the empty argument list.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.datasources;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.bool_machine;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.modules;
using Zenletia.Kablok.Runtime.evaluator.modules.types;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.vars;

namespace PHPTyper.Closures6
{
	[System.Serializable]
	public class BuiltinTypeConstructor3 : TypeConstructor
	{
		/// <summary>
		/// Binds functor to a fresh instance in env and returns the result of defineVariable. The
		/// constructor has already registered the same instance under z12765, so the one object is
		/// reachable under both names.
		/// </summary>
		public static Flowable DefineTypeConstructor(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new BuiltinTypeConstructor3(env, globals));
		}

		/// <summary>
		/// The same env goes to every closure here, so they share variables instead of holding
		/// private copies. The integer passed to each closure picks which behaviour its apply runs.
		/// </summary>
		public override void execbody(Environment env, Globals globals)
		{
			env.defineVariable(KnownSymbols.z12641, new ValueTypeClosure(0, env, globals));
			// These three lines copy what z12649, z12651 and z12653 hold right now into new names.
			// Those symbols must therefore already resolve in env or a parent before execbody
			// runs.
			env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
			env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
			env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
			env.defineVariable(KnownSymbols.m2654, new ValueTypeClosure(1, env, globals));
			env.defineVariable(KnownSymbols.z12657, new ValueTypeClosure(2, env, globals));
			env.defineVariable(KnownSymbols.m2660, new ValueTypeClosure(3, env, globals));
			env.defineVariable(KnownSymbols.z12667, new PairTypeClosure(0, env, globals));
			env.defineVariable(KnownSymbols.m2670, new PairTypeClosure(1, env, globals));
			env.defineVariable(KnownSymbols.m2678, new PairTypeClosure(2, env, globals));
			env.defineVariable(KnownSymbols.z12681, new PairTypeClosure(3, env, globals));
			env.defineVariable(KnownSymbols.m2690, new AssertionClosure(0, env, globals));
			env.defineVariable(KnownSymbols.z12693, new AssertionClosure(1, env, globals));
			env.defineVariable(KnownSymbols.z12699, new AssertionClosure(2, env, globals));
			env.defineVariable(KnownSymbols.m2702, new AssertionClosure(3, env, globals));
			env.defineVariable(KnownSymbols.z12709, new ApplyClosure(0, env, globals));
			env.defineVariable(KnownSymbols.z12719, new ApplyClosure(2, env, globals));
			env.defineVariable(KnownSymbols.m2722, new ApplyClosure(3, env, globals));
			env.defineVariable(KnownSymbols.m2722, new RelationClosure(0, env, globals));
			env.defineVariable(KnownSymbols.z12731, new RelationClosure(1, env, globals));
			// z12735 starts as FALSE and is set to TRUE further down, after the closures below
			// have been defined.
			env.defineVariable(KnownSymbols.z12735, Globals.FALSE);
			// Calls m2736 with no arguments and stores the result as m2644. m2736 is not defined
			// in this body, so it must already be visible through env, and m2644 must exist before
			// the call below reads it.
			env.defineVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals));
			env.defineVariable(KnownSymbols.z12737, new RelationClosure(2, env, globals));
			env.defineVariable(KnownSymbols.z12741, Globals.TRUE);
			env.defineVariable(KnownSymbols.m2742, new RelationClosure(3, env, globals));
			env.defineVariable(KnownSymbols.m2756, new ChoiceClosure(0, env, globals));
			env.defineVariable(KnownSymbols.m2766, new ChoiceClosure(1, env, globals));
			env.defineVariable(KnownSymbols.m2766, new ChoiceClosure(2, env, globals));
			env.defineVariable(KnownSymbols.m2766, new ChoiceClosure(3, env, globals));
			env.defineVariable(KnownSymbols.m2766, new DefineFormAtom(0, env, globals));
			env.defineVariable(KnownSymbols.m2766, new DefineFormAtom(1, env, globals));
			env.defineVariable(KnownSymbols.z12819, new DefineFormAtom(2, env, globals));
			// forceAllSolutions drains the returned stream, so the assignment takes effect here
			// rather than when a consumer pulls on the stream.
			env.setVariable(KnownSymbols.z12735, Globals.TRUE).forceAllSolutions();
			// Applies the RelationClosure stored as z12737 to a list built from the value of
			// m2644. Both names are defined above, so moving this call earlier would make its
			// lookups fail.
			env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.z12839, new DefineFormAtom(3, env, globals));
			env.defineVariable(KnownSymbols.z12843, new UnaryFormAtom(0, env, globals));
			env.defineVariable(KnownSymbols.z12759, new UnaryFormAtom(1, env, globals));
			env.defineVariable(KnownSymbols.z12713, new UnaryFormAtom(2, env, globals));
			env.defineVariable(KnownSymbols.z12713, new UnaryFormAtom(3, env, globals));
			env.defineVariable(KnownSymbols.z12713, new ExecuteAtom(0, env, globals));
		}

		/// <summary>
		/// Returns an empty frame (a match with no bindings) only for the empty argument list; any
		/// other expression yields the empty stream, which means no match.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp == Compound.nil)
				return frame;
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Passes m5324 to the base constructor and stores env and globals in inherited fields. It
		/// then registers itself in e under z12765, the same symbol it keeps as its type.
		/// </summary>
		public BuiltinTypeConstructor3(Environment e, Globals g) : base(KnownSymbols.m5324)
		{
			env = e;
			globals = g;
			type = KnownSymbols.z12765;
			e.defineVariable(KnownSymbols.z12765, this);
		}
	}
}
