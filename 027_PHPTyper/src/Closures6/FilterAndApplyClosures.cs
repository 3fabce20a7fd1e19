/*
 * Defines two closure classes that a Kablok runtime calls through apply, each choosing one of four
 * behaviours by the id it was built with. Most branches first match the argument list against an
 * expected shape by building a PairFrame and return KStream.theEmptyStream when the match fails. A
 * successful match adjoins the frame to the captured env and evaluates a body there. If exp equals
 * KnownSymbols.z12789, the body runs for every frame through flatmap, and the flatmap later calls
 * back into call with a label and a state array.
 */
namespace PHPTyper.Closures6 {
	/// <summary>
	/// Closure whose four ids produce Globals.TRUE, Globals.FALSE, or the result of applying a
	/// looked-up variable, depending on the shape of the argument list.
	/// </summary>
	[System.Serializable]
	public class FilterClosure: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Matches a list of exactly one element and hands that element to EvaluateChecked,
		/// starting from an empty frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingle(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Example: (x) has cdr nil and is accepted. (x y) has cdr (y) and nil has no elements,
			// so both get the empty stream.
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return EvaluateChecked(exp.car, aframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Accepts the element only if it is a compound headed by KnownSymbols.z13459. FinishFrame
		/// then checks the compound's arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateChecked(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// The helper returns null when the functor does not match; otherwise the result is
			// used as a Compound so that its cdr, the argument list, can be passed on.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z13459)) != null)
				return FinishFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Succeeds only when the functor had no arguments, so (z13459) matches and (z13459 a) does
		/// not. On success it returns the frame unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Ignores both parameters; the adjoined env is built only to keep the same calling shape
		/// as the other bodies.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnTrue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
		/// <summary>
		/// Accepts any one-element list without inspecting the element, unlike EvaluateSingle.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MakeEmptyFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return aframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		/// <summary>
		/// Calls whatever value is bound to KnownSymbols.z13459 in env with an empty argument list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyLookedUpVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.z13459).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		/// <summary>
		/// Builds the one-element list (TypeLabels.m3462) on first use, caches it in the static
		/// TypeLabels.z13463 and reuses it later. It then applies the variable KnownSymbols.m2742
		/// to that list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyCachedArgs(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.m2742).apply((TypeLabels.z13463 != null ? TypeLabels.z13463 : (TypeLabels.z13463 = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(TypeLabels.m3462, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
		/// <summary>
		/// Continuation called by GenericInternalFunction during flatmap; label 0 is the only one
		/// this class creates, and state[0] holds the Globals.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultflowable = null;
			switch (label) {
			case 0:
				// The adjoined environment passes through the static
				// InternalFunction.addjoinresult and is read on the next line, so nothing should
				// run between the write and the read.
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				resultflowable = ReturnTrue(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				break;
			}
			return resultflowable;
		}
		/// <summary>
		/// Chooses the branch in apply; the ids handled here are 0 to 3.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The env given to base is the captured env that apply adjoins frames to; globals is not
		/// stored.
		/// </summary>
		public FilterClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) {
			closureid = cid;
		}
		/// <summary>
		/// Returns a Flowable for the argument list args. exp selects the mode: the z12789 marker,
		/// a symbol or another value.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultflowable = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable aflowable = null;
			switch (closureid) {
			// Single-argument case: the argument must be the compound (z13459) with no arguments.
			// When it matches, the result is TRUE.
			case 3:
				aflowable = EvaluateSingle(args, env, globals);
				// Without the marker only the first frame, taken by getHead, is used; with the
				// marker, each frame goes through call label 0.
				if (aflowable != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if (exp != KnownSymbols.z12789)
						resultflowable = ReturnTrue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aflowable.getHead()), globals);
					else
						resultflowable = aflowable.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals }));
				break;
			// Any one-element list yields FALSE. Other shapes fall to the failure handling below.
			case 2:
				aflowable = MakeEmptyFrame(args, env, globals);
				if (aflowable != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					resultflowable = ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aflowable.getHead()), globals);
				break;
			// Only an empty argument list is accepted. PairFrame.nil is both the match result and
			// the frame that is adjoined.
			case 1:
				if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					aflowable = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					resultflowable = ApplyLookedUpVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aflowable.getHead()), globals);
				}
				else
					aflowable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			// Same empty-argument rule as case 1, but it applies m2742 to the cached list instead
			// of calling z13459.
			case 0:
				if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					aflowable = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					resultflowable = ApplyCachedArgs(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aflowable.getHead()), globals);
				}
				else
					aflowable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			}
			// Failure handling for a rejected argument list: with the marker the empty stream
			// means no solutions, a symbol exp is returned as is, and anything else raises an
			// exception.
			if (aflowable == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					resultflowable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					resultflowable = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return resultflowable;
		}
	}
	/// <summary>
	/// Closure whose ids either call or apply looked-up variables with no arguments, or match a
	/// single argument. One single-argument path binds the argument and builds a result in
	/// KnownSymbols.m2772; the other returns the value of m2644.
	/// </summary>
	[System.Serializable]
	public class ApplyClosure2: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Calls the value bound to KnownSymbols.z13459 with no arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeDefault(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.z13459).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		/// <summary>
		/// Applies m2624 to a list built by crossCons from the value of m2644 and nil.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyWithCross(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		/// <summary>
		/// Accepts a one-element list and passes its element, with an empty starting frame, to
		/// EvaluateAndFlatmap.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessSingleArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return EvaluateAndFlatmap(exp.car, aframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// CheckFunctor reassigns only its own copy of exp, so the state array below gets the
		/// original expression. That whole expression is what AddBinding later binds.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateAndFlatmap(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultflowable = null;
			resultflowable = CheckFunctor(exp, cframe, env, globals);
			// The state order of exp, env and globals must match the casts in call label 1.
			return resultflowable.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { exp, env, globals }));
		}
		/// <summary>
		/// Binds KnownSymbols.z12761 to the matched expression. The frame returned by addBinding is
		/// the one passed on.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
			return cframe;
		}
		/// <summary>
		/// Accepts a compound headed by KnownSymbols.m2624. The argument list then goes to
		/// RequireSingleArg.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null)
				return RequireSingleArg(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Example: for (m2624 a) the cdr is (a), one element, so the frame is returned; (m2624) or
		/// (m2624 a b) give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireSingleArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Defines m2772 in env as the result of applying the MUtils.the_sexecuting value, built
		/// from m2766 and the value of z12761, to the value of m2644. All solutions of that define
		/// are then forced.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineResultAndRun(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
			// Must run after the define above because it reads m2772. It applies m2760 to the
			// values of m2772 and z12761 and forces all solutions.
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
			// The result is the value of m2772 after both forced steps.
			return env.lookupVariable(KnownSymbols.m2772);
		}
		/// <summary>
		/// Accepts a one-element list and requires its element to match EvaluateFunctorChecked.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessSingleArgChecked(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame aframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return EvaluateFunctorChecked(exp.car, aframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires a compound headed by KnownSymbols.z12809.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFunctorChecked(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null)
				return RequireEmptyArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Succeeds only for a z12809 compound with no arguments, such as (z12809).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireEmptyArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Returns the value bound to KnownSymbols.m2644 in env.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.m2644);
		/// <summary>
		/// Labels 0 and 2 adjoin the first frame of arg and run LookupResult or DefineResultAndRun.
		/// Label 1 receives a bare frame from CheckFunctor and adds the binding.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultflowable = null;
			switch (label) {
			case 0:
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				resultflowable = LookupResult(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				break;
			case 1:
				// In label 1, arg is the frame itself, not a stream, so it is cast to Frame and
				// not read with getHead.
				resultflowable = AddBinding((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
				break;
			case 2:
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
				resultflowable = DefineResultAndRun(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				break;
			}
			return resultflowable;
		}
		/// <summary>
		/// Selects the apply branch; the ids handled here are 0 to 3.
		/// </summary>
		private int closureid = 0;
		public ApplyClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) {
			closureid = cid;
		}
		/// <summary>
		/// Same dispatch and failure handling as FilterClosure.apply, with different matchers and
		/// bodies.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultflowable = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable aflowable = null;
			switch (closureid) {
			// Accepts only an empty argument list and calls z13459.
			case 3:
				if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					aflowable = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					resultflowable = InvokeDefault(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aflowable.getHead()), globals);
				}
				else
					aflowable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			case 2:
				if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
					aflowable = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					resultflowable = ApplyWithCross(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aflowable.getHead()), globals);
				}
				else
					aflowable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			// The frame from ProcessSingleArg carries the z12761 binding, so DefineResultAndRun
			// can read it once the frame is adjoined.
			case 1:
				aflowable = ProcessSingleArg(args, env, globals);
				if (aflowable != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if (exp != KnownSymbols.z12789)
						resultflowable = DefineResultAndRun(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aflowable.getHead()), globals);
					else
						resultflowable = aflowable.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { globals }));
				break;
			// Requires the single argument (z12809) and returns the value of m2644.
			case 0:
				aflowable = ProcessSingleArgChecked(args, env, globals);
				if (aflowable != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if (exp != KnownSymbols.z12789)
						resultflowable = LookupResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aflowable.getHead()), globals);
					else
						resultflowable = aflowable.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals }));
				break;
			}
			// Failure handling: the empty stream for the marker, the symbol itself for a symbol
			// exp, and an exception for any other exp.
			if (aflowable == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					resultflowable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					resultflowable = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return resultflowable;
		}
	}
}
