/*
 * A TypeConstructor that builds the environment for a state type. Constructing it binds the
 * instance to z12765, and Register also binds it under a given functor. match accepts only an
 * empty argument list. execbody fills the environment with accessor and rule closures, copies
 * three outer variables and creates the initial m2644 state. It runs z12737 on that state once
 * before defining the remaining closures.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kablok;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.attributes;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
	[Serializable]
	public class StateTypeConstructor : TypeConstructor
	{
		/// <summary>
		/// Binds functor to a new instance. The constructor has already bound that same instance to
		/// z12765 in env.
		/// </summary>
		public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new StateTypeConstructor(env, globals));
		}
		/// <summary>
		/// Definition order matters here: each closure captures this env. When z12737 is run near
		/// the end, only the bindings defined before that call exist, so m2644 and z12737 must be
		/// defined first.
		/// </summary>
		public override void execbody(Environment env, Globals globals)
		{
			env.defineVariable(KnownSymbols.z12641, new StateAccessors(0, env, globals));
			// m2648, m2650 and m2652 start as the values z12649, z12651 and z12653 hold at this
			// moment.
			env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
			env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
			env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
			env.defineVariable(KnownSymbols.z12657, new StateAccessors(1, env, globals));
			env.defineVariable(KnownSymbols.m2660, new StateAccessors(2, env, globals));
			env.defineVariable(KnownSymbols.z12667, new StateAccessors(3, env, globals));
			env.defineVariable(KnownSymbols.m2670, new TypedStateAccessors(0, env, globals));
			env.defineVariable(KnownSymbols.m2678, new TypedStateAccessors(1, env, globals));
			env.defineVariable(KnownSymbols.z12681, new TypedStateAccessors(2, env, globals));
			env.defineVariable(KnownSymbols.m2690, new TypedStateAccessors(3, env, globals));
			env.defineVariable(KnownSymbols.z12693, new AssignmentTypeRules(0, env, globals));
			env.defineVariable(KnownSymbols.z12699, new AssignmentTypeRules(1, env, globals));
			env.defineVariable(KnownSymbols.m2702, new AssignmentTypeRules(2, env, globals));
			env.defineVariable(KnownSymbols.z12709, new AssignmentTypeRules(3, env, globals));
			env.defineVariable(KnownSymbols.z12719, new VoidTypeRules(0, env, globals));
			env.defineVariable(KnownSymbols.m2722, new VoidTypeRules(1, env, globals));
			env.defineVariable(KnownSymbols.m2722, new VoidTypeRules(2, env, globals));
			env.defineVariable(KnownSymbols.z12731, new VoidTypeRules(3, env, globals));
			env.defineVariable(KnownSymbols.z12735, Globals.FALSE);
			// The initial state is whatever applying m2736 to no arguments returns. StateAccessors
			// and TypedStateAccessors read and write this m2644 binding.
			env.defineVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.m2736).apply(Compound.nil, null, globals));
			env.defineVariable(KnownSymbols.z12737, new CallTypeRules(0, env, globals));
			env.defineVariable(KnownSymbols.z12741, Globals.TRUE);
			env.defineVariable(KnownSymbols.m2742, new CallTypeRules(1, env, globals));
			env.defineVariable(KnownSymbols.m2756, new CallTypeRules(2, env, globals));
			env.defineVariable(KnownSymbols.m2766, new CallTypeRules(3, env, globals));
			env.defineVariable(KnownSymbols.m2766, new PatternClosure(0, env, globals));
			env.defineVariable(KnownSymbols.m2766, new PatternClosure(1, env, globals));
			env.defineVariable(KnownSymbols.m2766, new PatternClosure(2, env, globals));
			env.defineVariable(KnownSymbols.m2766, new PatternClosure(3, env, globals));
			env.defineVariable(KnownSymbols.z12819, new PrimitiveCallClosure(0, env, globals));
			env.defineVariable(KnownSymbols.m2654, new PrimitiveCallClosure(1, env, globals));
			// Applies z12737 to a one-element list holding the m2644 state, forces all its
			// solutions and discards the result.
			env.lookupVariable(KnownSymbols.z12737).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.z12839, new PrimitiveCallClosure(2, env, globals));
			env.defineVariable(KnownSymbols.z12843, new PrimitiveCallClosure(3, env, globals));
			env.defineVariable(KnownSymbols.z12759, new TypePredicateClosure(0, env, globals));
			env.defineVariable(KnownSymbols.z12713, new TypePredicateClosure(1, env, globals));
			env.defineVariable(KnownSymbols.z12713, new TypePredicateClosure(2, env, globals));
			env.defineVariable(KnownSymbols.z12713, new TypePredicateClosure(3, env, globals));
		}
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			// Accepts only an empty argument list and binds nothing.
			Frame cframe = PairFrame.nil;
			if (exp == Compound.nil)
			{
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Besides storing the env and globals that execbody uses, the constructor binds this
		/// instance to z12765 in e. Creating an instance has that effect even without Register.
		/// </summary>
		public StateTypeConstructor(Environment e,Globals g) : base(KnownSymbols.z15623)
		{
			this.env = e;
			this.globals = g;
			type = KnownSymbols.z12765;
			e.defineVariable(KnownSymbols.z12765, this);
		}
	}
}
