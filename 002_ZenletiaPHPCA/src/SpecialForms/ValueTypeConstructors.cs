using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kni;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
using System;

namespace Zenletia.PHPCA.SpecialForms {
	/// <summary>
	/// Closure whose behaviour is picked by closureid: 0 passes one argument through
	/// ApplyListElement, 1 through ApplyListArgument. Any other id matches nothing and leaves
	/// matched null, so apply returns null without reaching the fallback.
	/// </summary>
	[Serializable()]
	public class StreamClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		private int closureid = 0;
		public StreamClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) { closureid = cid; }
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null; 
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = null; 
			switch (closureid) { 
				case 1: 
					matched = this.MatchSingleArgument(args, env, globals); 
					// The matcher returns either a frame of bindings or theEmptyStream, so the
					// reference comparison is the only success test; the head of a successful
					// result is cast to Frame and layered over the closure's environment.
					if (matched!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
						result = this.ApplyListArgument(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matched.getHead()), globals); 
					break; 
				case 0: 
					matched = this.MatchSingleElement(args, env, globals); 
					if (matched!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
						result = this.ApplyListElement(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matched.getHead()), globals); 
					break; 
			} 
			// Runs only when the chosen matcher rejected the arguments. If exp is z11089 the
			// result is the empty stream, a symbol is returned unchanged, and anything else raises
			// OutOfTheLanguageException, so a call with the wrong arity never silently yields
			// null.
			if (matched==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
				if (exp==Zenletia.PHPCA.SpecialForms.SymbolTable2.z11089) 
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) 
						result = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp); 
			return result; 
		}
		/// <summary>
		/// Succeeds only for exactly one argument: an empty list or two or more arguments give
		/// theEmptyStream. The single argument is bound to m690 in a fresh frame, for example (x)
		/// binds m690 to x, while (x y) fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
			Zenletia.Kablok.Runtime.evaluator.environments.Frame bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 	{ 
				bindings = bindings.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.SpecialForms.SymbolTable2.m690, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)); 
				return bindings; 
			} 
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
		}
		/// <summary>
		/// Looks up m406 in the adjoined environment and applies it to the two-element list (m662
		/// m690). Both lookups happen in the environment built by apply, so m690 must have been
		/// bound by the matcher and m662 must be visible from the closure's own environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyListArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.m406).apply(env.lookupVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.m662).crossCons(env.lookupVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.m690).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals); }
		/// <summary>
		/// Same one-argument rule and binding as MatchSingleArgument; the two are kept separate so
		/// each closure id has its own matcher.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
			Zenletia.Kablok.Runtime.evaluator.environments.Frame bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 	{ 
				bindings = bindings.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.SpecialForms.SymbolTable2.m690, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)); 
				return bindings; 
			} 
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
		}
		/// <summary>
		/// Same as ApplyListArgument except that the procedure looked up is m402, so case 0 and
		/// case 1 differ only in which procedure gets (m662 m690).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyListElement(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.m402).apply(env.lookupVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.m662).crossCons(env.lookupVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.m690).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals); }
	}
	/// <summary>
	/// Type constructor registered under z11105. Unlike the other three constructors, its body
	/// defines z1687 and z1693 as closures 0 and 1, which reach m662 through the environment they
	/// capture.
	/// </summary>
	[Serializable()]
	public class PairTypeConstructor :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
		/// <summary>
		/// The constructor binds itself under its own type symbol in e, so building one has a side
		/// effect on that environment as well as on whatever DefineListType binds it to.
		/// </summary>
		public PairTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g): base(Zenletia.PHPCA.SpecialForms.SymbolTable2.z1697) { env=e; globals=g;type = Zenletia.PHPCA.SpecialForms.SymbolTable2.z11105;e.defineVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.z11105, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);}
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineListType(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			return env.defineVariable (functor, new Zenletia.PHPCA.SpecialForms.PairTypeConstructor(env, globals)); }

		/// <summary>
		/// Closure ids must line up with the switch in StreamClosure.apply: z1687 gets 0 (the m402
		/// path) and z1693 gets 1 (the m406 path). Swapping them swaps which procedure each name
		/// calls.
		/// </summary>
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			env.defineVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.z1687, new Zenletia.PHPCA.SpecialForms.StreamClosure(0, env, globals)); 
			env.defineVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.z1693, new Zenletia.PHPCA.SpecialForms.StreamClosure(1, env, globals)); 
		}

		/// <summary>
		/// Accepts exactly one field and binds it to m662; zero or several fields give
		/// theEmptyStream. The closures defined in execbody depend on this name.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			Zenletia.Kablok.Runtime.evaluator.environments.Frame bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { 
				bindings = bindings.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.SpecialForms.SymbolTable2.m662, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)); 
				return bindings; 
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
		}

	}
	[Serializable()]
	public class ValueTypeConstructor :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
		/// <summary>
		/// Registers itself under m1106; its body defines nothing, so values of this type carry
		/// only the m662 binding from match.
		/// </summary>
		public ValueTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g): base(Zenletia.PHPCA.SpecialForms.SymbolTable2.z1679) { env=e; globals=g;type = Zenletia.PHPCA.SpecialForms.SymbolTable2.m1106;e.defineVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.m1106, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);}
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineValueType(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			return env.defineVariable (functor, new Zenletia.PHPCA.SpecialForms.ValueTypeConstructor(env, globals)); }

		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
		}

		/// <summary>
		/// Same one-field rule as the other constructors: one field is bound to m662, any other
		/// count fails with theEmptyStream.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			Zenletia.Kablok.Runtime.evaluator.environments.Frame bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { 
				bindings = bindings.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.SpecialForms.SymbolTable2.m662, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)); 
				return bindings; 
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
		}

	}
	[Serializable()]
	public class NumberTypeConstructor :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
		/// <summary>
		/// Registers itself under z11107 and adds no definitions in its body.
		/// </summary>
		public NumberTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g): base(Zenletia.PHPCA.SpecialForms.SymbolTable2.z1671) { env=e; globals=g;type = Zenletia.PHPCA.SpecialForms.SymbolTable2.z11107;e.defineVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.z11107, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);}
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineNumberType(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			return env.defineVariable (functor, new Zenletia.PHPCA.SpecialForms.NumberTypeConstructor(env, globals)); }

		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
		}

		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			Zenletia.Kablok.Runtime.evaluator.environments.Frame bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { 
				bindings = bindings.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.SpecialForms.SymbolTable2.m662, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)); 
				return bindings; 
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
		}

	}
	[Serializable()]
	public class BooleanTypeConstructor :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
		/// <summary>
		/// Registers itself under m1108 and adds no definitions in its body.
		/// </summary>
		public BooleanTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g): base(Zenletia.PHPCA.SpecialForms.SymbolTable2.z1663) { env=e; globals=g;type = Zenletia.PHPCA.SpecialForms.SymbolTable2.m1108;e.defineVariable(Zenletia.PHPCA.SpecialForms.SymbolTable2.m1108, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)this);}
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineBooleanType(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			return env.defineVariable (functor, new Zenletia.PHPCA.SpecialForms.BooleanTypeConstructor(env, globals)); }

		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
		}

		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){ 
			Zenletia.Kablok.Runtime.evaluator.environments.Frame bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) { 
				bindings = bindings.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.SpecialForms.SymbolTable2.m662, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)); 
				return bindings; 
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
		}

	}
}
