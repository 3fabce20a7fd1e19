/*
 * A closure with six argumentless behaviours chosen by constructor id. Each runs a driver that
 * calls the function bound to Symbols2.m16094 on a one-element list and flatmaps its results
 * through an ifinternalfunction whose label pair ifmethod serves. Id 0 drives Symbols2.z116089
 * with labels 1390/1389. Id 1 drives Symbols2.m16096 with 1392/1391, forces it and returns
 * m16096's value. Ids 3 and 5 define Symbols2.z116113 from Symbols2.z116097 or Symbols2.m16098 and
 * drive it with 1394/1393 or 1396/1395. Ids 2 and 4 apply a fresh instance with id 3 or 5.
 */
using Runtime = Zenletia.Kablok.Runtime;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
	[System.Serializable]
	public class PredicateSetAtom : Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Each label pair belongs to one driver: 1389/1390 to LoadSourceRules, 1391/1392 to
		/// SolveAllCombinations, 1393/1394 to EnumerateCandidates, and 1395/1396 to
		/// EnumerateMainCandidates. The odd label returns a value, and the even label reassigns a
		/// variable with setVariable.
		/// </summary>
		public override Runtime.evaluator.streams.Flowable ifmethod(
			int label,
			Runtime.evaluator.environments.Environment env,
			Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				case 1395: result = env.lookupVariable(Symbols2.z116113); break;
				// Label 1396 passes the no-argument result of Symbols2.z116105, as a one-element
				// list, to Symbols2.m16122. It stores the outcome in Symbols2.m16098, the source
				// EnumerateMainCandidates copied into z116113.
				case 1396: result = env.setVariable(Symbols2.m16098, env.lookupVariable(Symbols2.m16122).apply(env.lookupVariable(Symbols2.z116105).apply((Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null, globals).crossCons((Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil), (Runtime.evaluator.streams.Flowable) null, globals)); break;
				case 1393: result = env.lookupVariable(Symbols2.z116113); break;
				// Label 1394 has the same shape with Symbols2.m16114, storing into
				// Symbols2.z116097, the source read by EnumerateCandidates.
				case 1394: result = env.setVariable(Symbols2.z116097, env.lookupVariable(Symbols2.m16114).apply(env.lookupVariable(Symbols2.z116105).apply((Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null, globals).crossCons((Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil), (Runtime.evaluator.streams.Flowable) null, globals)); break;
				// Label 1391 yields Globals.TRUE rather than a variable's value;
				// SolveAllCombinations drops the flatmapped stream anyway and returns
				// Symbols2.m16096.
				case 1391: result = Runtime.evaluator.Globals.TRUE; break;
				// Label 1392 builds a two-element argument list: the value of Symbols2.z116101
				// followed by the no-argument result of Symbols2.m16108. It passes the list to
				// Symbols2.z116107 and stores the outcome in Symbols2.m16096.
				case 1392: result = env.setVariable(Symbols2.m16096, env.lookupVariable(Symbols2.z116107).apply(env.lookupVariable(Symbols2.z116101).crossCons(env.lookupVariable(Symbols2.m16108).apply((Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null, globals).crossCons((Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil)), (Runtime.evaluator.streams.Flowable) null, globals)); break;
				case 1389: result = env.lookupVariable(Symbols2.z116089); break;
				// Label 1390 replaces Symbols2.z116089 with the no-argument result of
				// Symbols2.z116093; this is the same variable LoadSourceRules passes to
				// Symbols2.m16094.
				case 1390: result = env.setVariable(Symbols2.z116089, env.lookupVariable(Symbols2.z116093).apply((Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null, globals)); break;
			}
			return result;
		}

		/// <summary>
		/// Applies a new instance with id 5 over the current env to no arguments, so the call lands
		/// in EnumerateMainCandidates after that instance's apply adjoins its own frame.
		/// </summary>
		public Runtime.evaluator.streams.Flowable InitializeSecondaryRules(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			return new PredicateSetAtom(5, env, globals).apply((Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null, globals);
		}

		/// <summary>
		/// Defines Symbols2.z116113 from Symbols2.m16098 and forces that definition before
		/// Symbols2.m16094 reads it. Label 1396 may reassign m16098, while z116113 keeps the value
		/// taken here.
		/// </summary>
		public Runtime.evaluator.streams.Flowable EnumerateMainCandidates(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			((Runtime.parser.sexpressions.Sexp) env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.m16098))).forceAllSolutions();
			return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons((Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil), (Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Runtime.utils.ifinternalfunction(1396, 1395, this, env, globals));
		}

		/// <summary>
		/// Same delegation as InitializeSecondaryRules, but to id 3 and so to EnumerateCandidates.
		/// </summary>
		public Runtime.evaluator.streams.Flowable InitializePrimaryRules(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			return new PredicateSetAtom(3, env, globals).apply((Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null, globals);
		}

		/// <summary>
		/// Mirrors EnumerateMainCandidates with Symbols2.z116097 as the source and labels
		/// 1394/1393.
		/// </summary>
		public Runtime.evaluator.streams.Flowable EnumerateCandidates(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			((Runtime.parser.sexpressions.Sexp) env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.z116097))).forceAllSolutions();
			return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons((Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil), (Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Runtime.utils.ifinternalfunction(1394, 1393, this, env, globals));
		}

		public Runtime.evaluator.streams.Flowable SolveAllCombinations(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			// forceAllSolutions is called on the flatmapped stream, which is then dropped. The
			// method returns a fresh lookup of Symbols2.m16096, so the caller sees what label 1392
			// last stored there rather than the stream.
			env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.m16096).crossCons((Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil), (Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Runtime.utils.ifinternalfunction(1392, 1391, this, env, globals)).forceAllSolutions();
			return env.lookupVariable(Symbols2.m16096);
		}

		public Runtime.evaluator.streams.Flowable LoadSourceRules(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			// Unlike the other drivers, returns the flatmapped stream itself without forcing it.
			return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116089).crossCons((Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil), (Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Runtime.utils.ifinternalfunction(1390, 1389, this, env, globals));
		}

		/// <summary>
		/// Selects the branch in apply; ids 0 to 5 have cases.
		/// </summary>
		private int closureid = 0;

		public PredicateSetAtom(int cid, Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Runtime.evaluator.streams.Flowable apply(Runtime.parser.sexpressions.compounds.Compound args, Runtime.evaluator.streams.Flowable exp, Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.streams.Flowable result = null;
			Runtime.evaluator.streams.Flowable bindings = null;
			switch (closureid)
			{
				// Every case requires an empty argument list. With any argument, bindings becomes
				// the empty stream and the no-match handling below decides the result.
				case 5: if ((((System.Object) args) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil))) { bindings = Runtime.evaluator.environments.PairFrame.nil; result = EnumerateMainCandidates(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); } else bindings = Runtime.evaluator.streams.KStream.theEmptyStream; break;
				case 3: if ((((System.Object) args) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil))) { bindings = Runtime.evaluator.environments.PairFrame.nil; result = EnumerateCandidates(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); } else bindings = Runtime.evaluator.streams.KStream.theEmptyStream; break;
				case 2: if ((((System.Object) args) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil))) { bindings = Runtime.evaluator.environments.PairFrame.nil; result = InitializePrimaryRules(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); } else bindings = Runtime.evaluator.streams.KStream.theEmptyStream; break;
				case 4: if ((((System.Object) args) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil))) { bindings = Runtime.evaluator.environments.PairFrame.nil; result = InitializeSecondaryRules(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); } else bindings = Runtime.evaluator.streams.KStream.theEmptyStream; break;
				case 1: if ((((System.Object) args) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil))) { bindings = Runtime.evaluator.environments.PairFrame.nil; result = SolveAllCombinations(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); } else bindings = Runtime.evaluator.streams.KStream.theEmptyStream; break;
				case 0: if ((((System.Object) args) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil))) { bindings = Runtime.evaluator.environments.PairFrame.nil; result = LoadSourceRules(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); } else bindings = Runtime.evaluator.streams.KStream.theEmptyStream; break;
			}

			// exp equal to Symbols2.z116785 turns a failed match into the empty stream. Another
			// SymbolAtom is returned as is, and anything else throws OutOfTheLanguageException.
			if ((((System.Object) bindings) == ((System.Object) Runtime.evaluator.streams.KStream.theEmptyStream)))
				if ((((System.Object) exp) == ((System.Object) Symbols2.z116785)))
					result = Runtime.evaluator.streams.KStream.theEmptyStream;
				else if ((((System.Object) exp) is Runtime.parser.sexpressions.atoms.SymbolAtom))
					result = exp;
				else
					throw new Runtime.exceptions.OutOfTheLanguageException(exp);
			return result;
		}
	}
}
