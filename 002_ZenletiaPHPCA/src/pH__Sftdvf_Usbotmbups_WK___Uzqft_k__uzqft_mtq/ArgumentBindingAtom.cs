/*
 * A closure whose behaviour is fixed by the id passed to its constructor. Id 1 binds its single
 * argument under Symbols2.z116159, but only when AMHelper.isType accepts it for Symbols2.z116161,
 * then calls the function bound to Symbols2.m16156. Id 0 binds its single argument under
 * Symbols2.z116153 with no check and calls the function bound to Symbols2.m16150. apply runs the
 * chosen binder, adjoins the resulting frame to the captured environment and runs the call there.
 */
using Runtime = Zenletia.Kablok.Runtime;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
	[System.Serializable]
	public class ArgumentBindingAtom : Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Matches an argument list of exactly one element: exp must not be nil and its cdr must be
		/// nil. Both () and a two-element list return KStream.theEmptyStream. The result is either
		/// a Frame or that empty stream, typed as Flowable, which is why apply tests it by
		/// reference.
		/// </summary>
		public Runtime.evaluator.streams.Flowable BindTypedArgument(Runtime.parser.sexpressions.compounds.Compound exp, Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.environments.Frame frame = Runtime.evaluator.environments.PairFrame.nil;
			if ((((System.Object) exp) != ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil)
			     && ((System.Object) exp.cdr) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
				// The type test uses the captured env, not the new frame; an argument that fails
				// it is rejected exactly like a wrong argument count.
				if (Runtime.matcher.AMHelper.isType(Symbols2.z116161, exp.car, env, globals))
					frame = frame.addBinding(new Runtime.evaluator.environments.Binding(Symbols2.z116159, (Runtime.evaluator.streams.Flowable) exp.car));
				else
					return Runtime.evaluator.streams.KStream.theEmptyStream;
				return frame;
			} else
				return Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Receives the extended environment from apply, so the lookup of Symbols2.m16156 also sees
		/// the frame just bound; the callee gets an empty argument list and a null exp.
		/// </summary>
		public Runtime.evaluator.streams.Flowable InvokeFallback(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(Symbols2.m16156).apply(
				(Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null,
				globals);
		}

		/// <summary>
		/// Same one-element rule as BindTypedArgument, with no type test on the value.
		/// </summary>
		public Runtime.evaluator.streams.Flowable BindArgument(Runtime.parser.sexpressions.compounds.Compound exp, Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.environments.Frame frame = Runtime.evaluator.environments.PairFrame.nil;
			if ((((System.Object) exp) != ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil)
			     && ((System.Object) exp.cdr) == ((System.Object) Runtime.parser.sexpressions.compounds.Compound.nil)))
			{
				frame = frame.addBinding(new Runtime.evaluator.environments.Binding(Symbols2.z116153, (Runtime.evaluator.streams.Flowable) exp.car));
				return frame;
			} else
				return Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		public Runtime.evaluator.streams.Flowable InvokeArgumentRule(Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(Symbols2.m16150).apply(
				(Runtime.parser.sexpressions.compounds.Compound) Runtime.parser.sexpressions.compounds.Compound.nil, (Runtime.evaluator.streams.Flowable) null,
				globals);
		}

		/// <summary>
		/// Chooses the branch in apply; with an id other than 0 or 1, no binder or body runs and
		/// result stays null.
		/// </summary>
		private int closureid = 0;

		public ArgumentBindingAtom(int cid, Runtime.evaluator.environments.Environment env, Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Runtime.evaluator.streams.Flowable apply(Runtime.parser.sexpressions.compounds.Compound args, Runtime.evaluator.streams.Flowable exp, Runtime.evaluator.Globals globals)
		{
			Runtime.evaluator.streams.Flowable result = null;
			Runtime.evaluator.streams.Flowable bindings = null;
			switch (closureid)
			{
				// The head of the returned bindings is cast to Frame and adjoined to env, and the
				// body runs only when binding gave something other than the empty stream.
				case 1: bindings = BindTypedArgument(args, env, globals); if ((((System.Object) bindings) != ((System.Object) Runtime.evaluator.streams.KStream.theEmptyStream))) result = InvokeFallback(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); break;
				case 0: bindings = BindArgument(args, env, globals); if ((((System.Object) bindings) != ((System.Object) Runtime.evaluator.streams.KStream.theEmptyStream))) result = InvokeArgumentRule(env.adjoin((Runtime.evaluator.environments.Frame) ((System.Object) bindings.getHead())), globals); break;
			}

			// No-match handling: exp equal to Symbols2.z116785 gives the empty stream, another
			// SymbolAtom is returned unchanged, and anything else throws.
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
