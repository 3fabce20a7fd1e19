/*
 * Turns the command-line arguments into a list, sets up a Kablok environment once, and binds the
 * arguments in it. It then defines foo as a closure and forces every solution of that definition.
 * The closure's action is selected by an id and decides its result from the call's arguments and
 * expression.
 */
using System;
namespace Zenletia.PHPCA.Maps {
	using SegmentAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom;using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;using MainBase = Zenletia.Kablok.Runtime.utils.MainBase;using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;using StringAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
	[Serializable]
	public class CallOperatorClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Ignores env and globals and always returns Compound.nil.
		/// </summary>
		public Flowable ComputeNilFlow(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) { 
			return Compound.nil;
		}
		/// <summary>
		/// Set by the constructor, and it selects the switch case in apply.
		/// </summary>
		private int closureid = 0;
		public CallOperatorClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base(env)  {
			this.closureid = cid;
		}
		/// <summary>
		/// For id 0, a nil argument list gives the result of ComputeNilFlow, which is nil. Any
		/// other argument list makes the result depend on exp.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable __j_a = null;
			Flowable __j_b = null;
			int actionid = this.closureid;
			switch (actionid) {
				case 0:
					if (args == Compound.nil) { 
__j_b = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
__j_a = ComputeNilFlow(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) __j_b.getHead()), globals); 
					} else { 
// Setting the empty stream here is what makes the check below run.
__j_b = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
					}
					if (__j_b==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
						// callxoperator gives the empty stream, any other symbol is returned
						// unchanged, and a non-symbol throws.
						if (exp == WellKnownSymbols.CallxOperatorSymbol) {
__j_a = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; 
						} else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
							__j_a = exp;
						} else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
					}
					break;
			}
			return __j_a;
		}
	}
	[Serializable]
	public class WellKnownSymbols {
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FooSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("foo");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommandLineArgumentsSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*command-line-arguments*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallxOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
	}
	[Serializable]
	public class ReservedPlaceholder {
		
	}
	[Serializable]
	public class mainclass : MainBase {
		public override Flowable mainmethod(SegmentAtom arguments) {
			// Setup runs only when both fields are null. A second call on the same instance reuses
			// the environment and does not bind the arguments again.
			if (globals==null && env==null) {
				globals = new Globals();
				globals.reinitializeKablok();
				env = globals.THE_USER_ENVIRONMENT;
				env.addBinding(new Binding(WellKnownSymbols.CommandLineArgumentsSymbol, arguments));//*command-line-arguments*
			}
			// defineVariable's result is cast to Sexp so that forceAllSolutions can run the whole
			// definition.
			return ((env.defineVariable(WellKnownSymbols.FooSymbol, new CallOperatorClosure(0, env, globals))) as Zenletia.Kablok.Runtime.parser.sexpressions.Sexp).forceAllSolutions();//foo
		}
		public static void Main(string[] args) {
			Compound c = Compound.nil;
			for(int i = 0; i < args.Length; i++)
				c = new Compound(new StringAtom(args[i]), c);
			// Prepending reverses the order: args ["a","b"] give (b a), and reversing restores (a
			// b).
			c = c.reverse();
			new mainclass().mainmethod(new SegmentAtom(c, Compound.nil));
		}
	}
} //package Zenletia.PHPCA.Maps
