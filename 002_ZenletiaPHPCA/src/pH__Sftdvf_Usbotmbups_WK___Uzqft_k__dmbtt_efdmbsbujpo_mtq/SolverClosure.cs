/*
 * Keeps state variables in one captured environment and steps them forward, with the constructor's
 * id picking what apply runs. Id 1 seeds the working variables from their counterparts and id 0
 * advances them one step. Id 2 appends one argument to the pending list in z13653 and id 3 returns
 * that list. AdvanceState saves current values before overwriting them, recomputes z13639 through
 * ifmethod, and ends by running m3646 with the new m3634 on Marker. Argument counts are checked in
 * apply, with a fallback on mismatch.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.opt;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.metadata.persistence;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using p = Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq{


	[Serializable]
	public class SolverClosure:ClosureAtom{

		/// <summary>
		/// Branch bodies for the ifinternalfunction built in AdvanceState with labels 94 and 93: 93
		/// applies Lookup to the list (z13639, Template, Goal), 94 returns Goal unchanged, and any
		/// other label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals){
			Flowable __eval=null;
			switch(label){
				case 93:
				__eval=env.lookupVariable((SymbolAtom)Symbols.Lookup).apply(env.lookupVariable((SymbolAtom)Symbols.z13639).crossCons(((Sexp)ResourceStrings.Template).crossCons(env.lookupVariable((SymbolAtom)Symbols.Goal).crossCons((Flowable)Compound.nil))),(Flowable)null,(Zenletia.Kablok.Runtime.evaluator.Globals)globals);
				break;
				case 94:
				__eval=env.lookupVariable((SymbolAtom)Symbols.Goal);
				break;
			}
			return __eval;
		}

		/// <summary>
		/// Returns the pending list that AppendPending grows.
		/// </summary>
		public Flowable GetPending(Environment env, Globals globals){
			return (Flowable)env.lookupVariable((SymbolAtom)Symbols.z13653);
		}

		/// <summary>
		/// Accepts exactly one argument, binding it to m3656; an empty or longer list yields
		/// theEmptyStream, which apply reads as a mismatch.
		/// </summary>
		public Flowable CaptureSingleArgument(Compound exp, Environment env, Globals globals){
			Frame f = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				f = f.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m3656,(Flowable)exp.car));
				return f;
			}else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Joins z13653 with the m3656 argument via crossAppend, runs the result through the
		/// function in ListToSolutions and stores it back in z13653; the setVariable result is
		/// returned without forceAllSolutions.
		/// </summary>
		public Flowable AppendPending(Environment env, Globals globals){
			return env.setVariable((SymbolAtom)Symbols.z13653, env.lookupVariable((SymbolAtom)Symbols.ListToSolutions).apply(env.lookupVariable((SymbolAtom)Symbols.z13653).crossAppend(env.lookupVariable((SymbolAtom)Symbols.m3656).crossAppend((Flowable)Compound.nil)) ,(Flowable)null ,(global::Zenletia.Kablok.Runtime.evaluator.Globals)globals));
		}

		/// <summary>
		/// Copies m3628, z13629, z13625, m3626 and z13627 into m3638, z13639, z13633, m3634 and
		/// z13635; m3644 is set after z13639 so it receives the freshly copied value, and the last
		/// assignment is returned unforced.
		/// </summary>
		public Flowable InitializeState(Environment env, Globals globals){
			env.setVariable((SymbolAtom)Symbols.m3638, (Flowable)env.lookupVariable((SymbolAtom)Symbols.m3628)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.z13639, (Flowable)env.lookupVariable((SymbolAtom)Symbols.z13629)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.m3644, (Flowable)env.lookupVariable((SymbolAtom)Symbols.z13639)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.z13633, (Flowable)env.lookupVariable((SymbolAtom)Symbols.z13625)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.m3634, (Flowable)env.lookupVariable((SymbolAtom)Symbols.m3626)).forceAllSolutions();
			return env.setVariable((SymbolAtom)Symbols.z13635, (Flowable)env.lookupVariable((SymbolAtom)Symbols.z13627));
		}

		/// <summary>
		/// The first three lines move the working values into z13625, m3626 and z13627 before those
		/// working slots are overwritten below; reordering them would lose the current step's
		/// values.
		/// </summary>
		public Flowable AdvanceState(Environment env, Globals globals){
			env.setVariable((SymbolAtom)Symbols.z13625, env.lookupVariable((SymbolAtom)Symbols.z13633)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.m3626, env.lookupVariable((SymbolAtom)Symbols.m3634)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.z13627, env.lookupVariable((SymbolAtom)Symbols.z13635)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.z13633, env.lookupVariable((SymbolAtom)Symbols.m3636)).forceAllSolutions();
			// m3634 gets the result of applying z13637 to the one-element list holding Goal, and
			// this new value is what the final line executes.
			env.setVariable((SymbolAtom)Symbols.m3634, env.lookupVariable((SymbolAtom)Symbols.z13637).apply(env.lookupVariable((SymbolAtom)Symbols.Goal).crossCons((Flowable)Compound.nil) ,(Flowable)null ,(Zenletia.Kablok.Runtime.evaluator.Globals)globals)).forceAllSolutions();
			// m3628 must take m3638 before m3638 is reset to FALSE, and z13629 takes z13639 before
			// z13639 is recomputed.
			env.setVariable((SymbolAtom)Symbols.m3628, env.lookupVariable((SymbolAtom)Symbols.m3638)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.m3638, (Flowable)Globals.FALSE).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.z13629, env.lookupVariable((SymbolAtom)Symbols.z13639)).forceAllSolutions();
			// The new z13639 applies m3642 to (z13639, z13643) and flatmaps each result through
			// ifmethod's labels 94 and 93; m3644 is synced to it on the next line.
			env.setVariable((SymbolAtom)Symbols.z13639, env.lookupVariable((SymbolAtom)Symbols.m3642).apply(env.lookupVariable((SymbolAtom)Symbols.z13639).crossCons(((Sexp)ResourceStrings.z13643).crossCons((Flowable)Compound.nil)) ,(Flowable)null ,(Zenletia.Kablok.Runtime.evaluator.Globals)globals).flatmap((InternalFunction)new ifinternalfunction(94, 93, (Ifable)this, env, globals))).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.m3644, env.lookupVariable((SymbolAtom)Symbols.z13639)).forceAllSolutions();
			env.setVariable((SymbolAtom)Symbols.z13635, (Flowable)ResourceStrings.z13645).forceAllSolutions();
			// Runs m3646 with the updated m3634 via MUtils.the_sexecuting, applied to a list
			// holding only Marker, and returns that as the step's result.
			return MUtils.the_sexecuting(Symbols.m3646, env.lookupVariable((SymbolAtom)Symbols.m3634)).apply(env.lookupVariable((SymbolAtom)Symbols.Marker).crossCons((Flowable)Compound.nil) ,(Flowable)null ,(Zenletia.Kablok.Runtime.evaluator.Globals)globals);
		}

		/// <summary>
		/// Fixed at construction; ids other than 0 to 3 fall through every case and apply returns
		/// null.
		/// </summary>
		private int closureid=0;
		public SolverClosure(int cid, Environment env, Globals globals):base(env){
			closureid=cid;
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals){
			Flowable __eval=null;
			Flowable bindings=null;
			switch(closureid){
				case 0 :
				if(args==global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
					bindings=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					__eval= AdvanceState(env.adjoin((Frame)bindings.getHead()),  globals);
				}else bindings=KStream.theEmptyStream;
				break;
				case 1 :
				if(args==global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
					bindings=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					__eval= InitializeState(env.adjoin((Frame)bindings.getHead()),  globals);
				}else bindings=KStream.theEmptyStream;
				break;
				case 2 :
				bindings=CaptureSingleArgument(args,env,globals);
				if(bindings!=global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					__eval=AppendPending(env.adjoin((Frame)bindings.getHead()),globals);
				break;
				case 3 :
				if(args==global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
					bindings=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					__eval= GetPending(env.adjoin((Frame)bindings.getHead()),  globals);
				}else bindings=KStream.theEmptyStream;
				break;
			}
			// Mismatched arity: StopMarker maps to an empty stream, other symbols pass through,
			// and any other expression throws OutOfTheLanguageException.
			if(bindings==global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
				if(exp==Symbols.StopMarker)
					__eval=global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					__eval = exp;
				else throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException((Sexp)exp);
			}
			return __eval;
		}
	}

}
