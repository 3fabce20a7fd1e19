/*
 * A closure with four behaviours chosen by constructor id. Ids 0 and 1 take no arguments. Id 0
 * builds a fresh instance with id 1 and applies it. Id 1 defines Symbols2.z116113 from
 * Symbols2.m16100, calls the function bound to Symbols2.m16094 on it, and flatmaps the result
 * through an ifinternalfunction whose labels 1398 and 1397 ifmethod serves. Id 3 copies its one
 * argument into Symbols2.z116103, and id 2 takes one argument and returns the empty list. A failed
 * match yields the empty stream, the symbol exp, or an exception.
 */
using Runtime = Zenletia.Kablok.Runtime;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
	[System.Serializable]
	public class ExhaustiveSearchAtom : Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Serves the two labels of the ifinternalfunction built in EnumerateSolutions; any other
		/// label returns null.
		/// </summary>
		public override Runtime.evaluator.streams.Flowable ifmethod(
			int label,
			Runtime.evaluator.environments.Environment env,
			Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				// Label 1397 yields the value of Symbols2.z116113 as EnumerateSolutions defined
				// it.
				case 1397: result = env.lookupVariable(Symbols2.z116113); break;
				// Label 1398 calls the function bound to Symbols2.z116105 with no arguments. It
				// crossCons that result onto Compound.nil as an argument list and passes the list
				// to the function bound to Symbols2.m16128. The outcome is stored back into
				// Symbols2.m16100, the variable z116113 was copied from.
				case 1398: result = env.setVariable(Symbols2.m16100, env.lookupVariable(Symbols2.m16128).apply(
					env.lookupVariable(Symbols2.z116105).apply(
						(Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil,
						(Runtime.evaluator.streams.Flowable) null, globals).crossCons(
							(Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil),
					(Runtime.evaluator.streams.Flowable) null, globals)); break;
			}
			return result;
		}

		/// <summary>
		/// Takes exactly one argument (non-nil exp with nil cdr) and binds it under
		/// Symbols2.m16140; any other count gives the empty stream.
		/// </summary>
		public Runtime.evaluator.streams.Flowable BindNameArgument(Runtime.parser.sexpressions.compounds.Compound exp, Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.environments.Frame frame = Runtime.evaluator.environments.PairFrame.nil;
			if ((((System.Object) exp) != ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil)
			     && ((System.Object) exp.cdr) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
				frame = frame.addBinding(new Runtime.evaluator.environments.Binding(Symbols2.m16140, (Runtime.evaluator.streams.Flowable) exp.car));
				return frame;
			} else
				return Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Reads the argument just bound under Symbols2.m16140 in the adjoined frame and assigns it
		/// to Symbols2.z116103 with setVariable rather than defining it in the new frame.
		/// </summary>
		public Runtime.evaluator.streams.Flowable StoreNameBinding(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			return env.setVariable(Symbols2.z116103, env.lookupVariable(Symbols2.m16140));
		}

		/// <summary>
		/// Same one-argument rule, binding under Symbols2.z116135 before ReturnEmptyList runs.
		/// </summary>
		public Runtime.evaluator.streams.Flowable BindValueArgument(Runtime.parser.sexpressions.compounds.Compound exp, Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.environments.Frame frame = Runtime.evaluator.environments.PairFrame.nil;
			if ((((System.Object) exp) != ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil)
			     && ((System.Object) exp.cdr) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
				frame = frame.addBinding(new Runtime.evaluator.environments.Binding(Symbols2.z116135, (Runtime.evaluator.streams.Flowable) exp.car));
				return frame;
			} else
				return Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Returns Compound.nil whatever the environment holds.
		/// </summary>
		public Runtime.evaluator.streams.Flowable ReturnEmptyList(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			return Runtime.parser.sexpressions.compounds.Compound.nil;
		}

		/// <summary>
		/// Applies a new instance with id 1, built over the current env that already holds the
		/// frame apply adjoined, to no arguments, so the work is done by EnumerateSolutions.
		/// </summary>
		public Runtime.evaluator.streams.Flowable RunInitialization(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			return new ExhaustiveSearchAtom(1, env, globals).apply((Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null, globals);
		}

		/// <summary>
		/// Defines Symbols2.z116113 with the current value of Symbols2.m16100 and calls
		/// forceAllSolutions on the result before the next lookup reads it. The function bound to
		/// Symbols2.m16094 then gets the one-element list holding that value. Each result is
		/// flatmapped through ifinternalfunction with labels 1398 and 1397. Label 1398 can
		/// overwrite Symbols2.m16100, while z116113 keeps the value taken here.
		/// </summary>
		public Runtime.evaluator.streams.Flowable EnumerateSolutions(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			((Runtime.parser.sexpressions.Sexp) env.defineVariable(Symbols2.z116113, env.lookupVariable(Symbols2.m16100))).forceAllSolutions();
			return env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons((Runtime.evaluator.streams.Flowable) Runtime.parser.sexpressions.compounds.Compound.nil), (Runtime.evaluator.streams.Flowable) null, globals).flatmap(new Runtime.utils.ifinternalfunction(1398, 1397, this, env, globals));
		}

		/// <summary>
		/// Selects the branch in apply; ids 0 to 3 have cases.
		/// </summary>
		private int closureid = 0;

		public ExhaustiveSearchAtom(int cid, Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Runtime.evaluator.streams.Flowable apply(Runtime.parser.sexpressions.compounds.Compound args, Runtime.evaluator.streams.Flowable exp, Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.streams.Flowable result = null;
			Runtime.evaluator.streams.Flowable bindings = null;
			switch (closureid)
			{
				// Ids 1 and 0 accept only an empty argument list. They bind nothing and adjoin the
				// head of PairFrame.nil before running the body. Any argument marks the call as
				// unmatched.
				case 1: if ((((System.Object) args) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil))) { bindings = Runtime.evaluator.environments.PairFrame.nil; result = EnumerateSolutions(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); } else bindings = Runtime.evaluator.streams.KStream.theEmptyStream; break;
				case 3: bindings = BindNameArgument(args, env, globals); if ((((System.Object) bindings) != ((System.Object) Runtime.evaluator.streams.KStream.theEmptyStream))) result = StoreNameBinding(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); break;
				case 2: bindings = BindValueArgument(args, env, globals); if ((((System.Object) bindings) != ((System.Object) Runtime.evaluator.streams.KStream.theEmptyStream))) result = ReturnEmptyList(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); break;
				case 0: if ((((System.Object) args) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil))) { bindings = Runtime.evaluator.environments.PairFrame.nil; result = RunInitialization(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); } else bindings = Runtime.evaluator.streams.KStream.theEmptyStream; break;
			}

			// Reached when binding failed: the empty stream for Symbols2.z116785, exp itself for
			// another SymbolAtom, otherwise an exception.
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
