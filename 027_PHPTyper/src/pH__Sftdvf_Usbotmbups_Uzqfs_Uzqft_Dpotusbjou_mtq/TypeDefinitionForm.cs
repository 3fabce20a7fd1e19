/*
 * Defines a type-definition form, registered under Symbols.z19117, that matches, runs and answers
 * labelled conditions for itself. match takes a list headed by a z19117-typed value, binds that
 * head to z19115, and reads the rest as an optional second z19117-typed value, recording in m9124
 * whether it was present. execbody then fills the environment with closures and aliases, runs
 * z19235 on a seed built from m9126, walks m9124 through two ifinternalfunction steps whose labels
 * ifmethod answers, and defines a last group of closures. DefineTypeRule binds a new instance
 * under a caller-chosen functor.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq {
	[System.Serializable]
	public class TypeDefinitionForm : TypeConstructor {
		/// <summary>
		/// The constructor also defines Symbols.z19117 to the same instance, so one call binds both
		/// names in env.
		/// </summary>
		public static Flowable DefineTypeRule(SymbolAtom functor, Environment env, Globals globals) {
			return env.defineVariable(functor, new TypeDefinitionForm(env, globals));
		}

		public TypeDefinitionForm(Environment e, Globals g) : base(Symbols.m9250) {
			env = e;
			globals = g;
			type = Symbols.z19117;
			e.defineVariable(Symbols.z19117, this);
		}

		public override void execbody(Environment env, Globals globals) {
			// m9126 is applied to the empty argument list; its result, stored under z19125, is
			// read back below to build the seed.
			var initial = env.lookupVariable(Symbols.m9126).apply((Compound)Compound.nil, (Flowable)null, globals);
			env.defineVariable(Symbols.z19125, initial);
			// The closure classes below are built under the names they have in TypeDefinitionFormClosures.cs (the calls named them by generated numbers).
			env.defineVariable(Symbols.z19127, new StateClosure(0, env, globals));
			env.defineVariable(Symbols.z19133, env.lookupVariable(Symbols.m9134));
			env.defineVariable(Symbols.z19135, env.lookupVariable(Symbols.m9136));
			env.defineVariable(Symbols.z19137, env.lookupVariable(Symbols.m9138));
			env.defineVariable(Symbols.z19139, new StateClosure(1, env, globals));
			env.defineVariable(Symbols.m9142, new StateClosure(2, env, globals));
			env.defineVariable(Symbols.z19145, new StateClosure(3, env, globals));
			env.defineVariable(Symbols.m9152, new AccessorClosure(0, env, globals));
			env.defineVariable(Symbols.z19155, new AccessorClosure(1, env, globals));
			env.defineVariable(Symbols.z19163, new AccessorClosure(2, env, globals));
			env.defineVariable(Symbols.m9166, new AccessorClosure(3, env, globals));
			env.defineVariable(Symbols.z19175, new BuilderClosure(0, env, globals));
			env.defineVariable(Symbols.m9178, new BuilderClosure(1, env, globals));
			env.defineVariable(Symbols.m9184, new BuilderClosure(2, env, globals));
			env.defineVariable(Symbols.z19193, new BuilderClosure(3, env, globals));
			env.defineVariable(Symbols.m9198, new ForwardingClosure(0, env, globals));
			env.defineVariable(Symbols.z19203, new ForwardingClosure(1, env, globals));
			env.defineVariable(Symbols.z19213, new ForwardingClosure(3, env, globals));
			env.defineVariable(Symbols.m9218, new TypeCheckClosure(0, env, globals));
			env.defineVariable(Symbols.m9218, new TypeCheckClosure(1, env, globals));
			env.defineVariable(Symbols.z19225, new TypeCheckClosure(2, env, globals));
			env.defineVariable(Symbols.z19229, new TypeCheckClosure(3, env, globals));
			env.defineVariable(Symbols.m9234, Globals.FALSE);

			var seed = env.lookupVariable(Symbols.z19125).crossCons((Flowable)Compound.nil);
			// The z19125 value crossCons'd with the empty list is passed to z19235, and
			// forceAllSolutions drives every solution; the returned stream is not kept.
			env.lookupVariable(Symbols.z19235).apply(seed, (Flowable)null, globals).forceAllSolutions();

			// ifmethod answers labels 545 and 547 with TRUE and 546 with FALSE, and label 548
			// defines m9118 as the current value of z19115. In match, m9124 is bound to TRUE when
			// a second z19117 value followed the head and FALSE when none did.
			env.lookupVariable(Symbols.m9124)
				.flatmap(new ifinternalfunction(546, 545, this, env, globals))
				.flatmap(new ifinternalfunction(548, 547, this, env, globals))
				.forceAllSolutions();

			env.defineVariable(Symbols.m9236, new DefinitionClosure(0, env, globals));
			env.defineVariable(Symbols.m9242, new DefinitionClosure(1, env, globals));
			env.defineVariable(Symbols.z19187, new DefinitionClosure(2, env, globals));
			env.defineVariable(Symbols.m9252, new DefinitionClosure(3, env, globals));
			env.defineVariable(Symbols.z19257, new ConstraintClosure(0, env, globals));
			env.defineVariable(Symbols.z19207, new ConstraintClosure(1, env, globals));
			env.defineVariable(Symbols.z19207, new ConstraintClosure(2, env, globals));
			env.defineVariable(Symbols.z19207, new ConstraintClosure(3, env, globals));
			env.defineVariable(Symbols.m9278, new TypeRuleClosure(0, env, globals));
			env.defineVariable(Symbols.m9278, new TypeRuleClosure(1, env, globals));
		}

		public override Flowable match(Compound exp, Environment env, Globals globals) {
			Frame frame = PairFrame.nil;
			// Empty lists and lists whose head is not of type z19117 yield no solutions.
			if (exp == Compound.nil || !AMHelper.isType(Symbols.z19117, exp.car, env, globals))
				return KStream.theEmptyStream;
			frame = frame.addBinding(new Binding(Symbols.z19115, (Flowable)exp.car));
			return MatchSequenceForm(exp.cdr, frame, env, globals);
		}

		public Flowable MatchSequenceForm(Compound exp, Frame cframe, Environment env, Globals globals) {
			// Trace: for a remainder (U) with U of type z19117, the first branch binds m9118 to U
			// and matches (TRUE), so m9124 becomes TRUE, while the alternative (FALSE U) has two
			// elements and fails. For an empty remainder the last return matches (FALSE), binding
			// m9124 to FALSE. Longer remainders fail both ways.
			if (Compound.nil != exp) {
				Flowable matched = MatchTypedAtom(exp.car, cframe, env, globals);
				// MatchTypedAtom returns the theEmptyStream object itself on failure, so this
				// reference test detects it; any other result is a Frame.
				if (matched != KStream.theEmptyStream)
					return MatchSingleElement(new Compound((Sexp)Globals.TRUE, exp.cdr), (Frame)matched, env, globals)
						.interleave((Forzable)MatchSingleElement(new Compound((Sexp)Globals.FALSE, exp), cframe, env, globals));
			}
			return MatchSingleElement(new Compound((Sexp)Globals.FALSE, exp), cframe, env, globals);
		}

		public Flowable MatchTypedAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (!AMHelper.isType(Symbols.z19117, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe.addBinding(new Binding(Symbols.m9118, (Flowable)exp));
		}

		public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals) {
			// Only a one-element list passes, and its element becomes m9124.
			if (exp == Compound.nil || exp.cdr != Compound.nil)
				return KStream.theEmptyStream;
			return cframe.addBinding(new Binding(Symbols.m9124, (Flowable)exp.car));
		}

		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			switch (label) {
			case 545:
			case 547:
				return Globals.TRUE;
			case 546:
				return Globals.FALSE;
			case 548:
				return env.defineVariable(Symbols.m9118, env.lookupVariable(Symbols.z19115));
			default:
				return null;
			}
		}
	}
}
