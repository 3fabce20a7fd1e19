/*
 * Two closure classes, each with one apply method that picks a branch by the id fixed at
 * construction. Each branch matches the argument list into a binding frame, then runs a body
 * method in the closure's environment extended with that frame. Matching methods return a Frame on
 * success or KStream.theEmptyStream on failure, and apply tests for that sentinel. When exp is
 * KnownSymbols.z12789, the body is deferred through flatmap with a GenericInternalFunction that
 * calls back into call with a label and a captured state array; otherwise the head frame is used
 * at once. Unmatched input yields the empty stream, exp itself when it is a SymbolAtom, or an
 * OutOfTheLanguageException.
 */
namespace PHPTyper.Closures6
{
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	
	/// <summary>
	/// Closure with four branches: id 3 returns TRUE for a single argument accepted as a z12997
	/// form with nothing after it, id 2 returns FALSE for any single argument, and ids 1 and 0 take
	/// no arguments and apply the values of z12997 and m2742.
	/// </summary>
	[System.Serializable()]
	public class MatchClosure3 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		
		/// <summary>
		/// Only a one-element argument list reaches MatchFunctor, starting from an empty frame; for
		/// example (A) tries A, while () or (A B) give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Matching starts from PairFrame.nil, so the frame returned on success holds no
			// bindings.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame fr0 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					return MatchFunctor(exp.car, fr0, env, globals);
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// exp is reassigned to what WfeHelper.wfeFunctorCheckExpression returns for the symbol
		/// z12997; null means rejection, and otherwise the result is treated as a Compound whose
		/// cdr holds the elements after the functor.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12997))
				!= null)
			{
				return ConfirmArgsEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Succeeds only when nothing follows the functor, so a bare form matches and one with any
		/// further element fails; the frame comes back unchanged because this pattern binds no
		/// variables.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ConfirmArgsEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return cframe;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Ignores both parameters and yields the runtime's shared TRUE value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnTrue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
		}
		/// <summary>
		/// Any single argument is accepted without inspection, giving the empty frame; zero or two
		/// or more arguments give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EmptyFrameIfUnary(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame fr0 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					return fr0;
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Ignores both parameters and yields the runtime's shared FALSE value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		/// <summary>
		/// z12997 is looked up in env on each call and applied to an empty argument list with a
		/// null exp.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyLookupWithNil(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.z12997).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}
		/// <summary>
		/// The one-element list holding TypeLabels.m3000 is built on first use and stored in the
		/// static TypeLabels.z13001, so every later call from any instance passes the same list
		/// object to the value of m2742.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyCachedList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2742).apply(TypeLabels.z13001 ?? (TypeLabels.z13001 = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(TypeLabels.m3000, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}
		/// <summary>
		/// Callback target for the GenericInternalFunction created in apply; label 0 receives a
		/// stream arg whose head is a frame and a state array whose only entry is the Globals.
		/// </summary>
		override
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			
			switch ( label )
			 {
				case  0:
					// The closure's environment is extended with the head frame and passed through
					// the static InternalFunction.addjoinresult, which is read back on the very
					// next line.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
					result = ReturnTrue(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
					break;
			} // end switch
			return result;		} // end call
		/// <summary>
		/// Chooses the branch in apply; set only by the constructor.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// env goes to the base class, where apply and call read it; the globals parameter is not
		/// stored, since apply and call take Globals separately.
		/// </summary>
		public MatchClosure3(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):
		base(env) { this.closureid = cid; }
		override
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			// Holds the match result; it stays null for an id outside 0 to 3, which leaves result
			// null as well, so apply returns null.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable candidate = null;
			
			switch ( closureid )
			 {
				// A match yields one frame; it is used at once unless exp is z12789, in which case
				// TRUE is produced lazily for each frame of the stream.
				case  3:
					candidate = MatchSingleArgument(args, env, globals);
					if ((candidate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					{
						if ((exp != KnownSymbols.z12789))
						{
							// The head frame's bindings are adjoined to env before the body runs,
							// even though ReturnTrue ignores them.
							result = ReturnTrue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) candidate.getHead()), globals);
						}
						else
						{
							// Label 0 routes each frame through call, which repeats the adjoin and
							// ReturnTrue steps for that frame.
							result = candidate.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {globals}));
						}
					}
					break;
				// Matches any single argument and answers FALSE immediately; there is no lazy path
				// here, so exp only matters when the match fails.
				case  2:
					candidate = EmptyFrameIfUnary(args, env, globals);
					if ((candidate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					{
						result = ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) candidate.getHead()), globals);
					}
					break;
				// Only an empty argument list matches; candidate is set to PairFrame.nil so the
				// sentinel test below is skipped and its head supplies an empty frame.
				case  1:
					if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					{
						candidate = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = ApplyLookupWithNil(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) candidate.getHead()), globals);
					}
					else
					{
						candidate = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					}
					break;
				// Same shape as id 1, but the body applies m2742 to the cached one-element list
				// instead of applying z12997 to nil.
				case  0:
					if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					{
						candidate = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = ApplyCachedList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) candidate.getHead()), globals);
					}
					else
					{
						candidate = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					}
					break;
			} // end switch
			// Reached for every failed match: z12789 asks for a stream, so empty is returned; a
			// symbol exp is passed back as the result; any other exp is outside the handled
			// language and throws.
			if ((candidate == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
			{
				if ((exp == KnownSymbols.z12789))
				{
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
				{
					result = exp;
				}
				else
				{
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				}
			}
			return result;		} // end apply
	} // end closureatom
	
	/// <summary>
	/// Closure with four branches: ids 3 and 2 take no arguments and apply the values of z12997 and
	/// m2624, id 1 binds and solves through DefineAndSolve, and id 0 returns the value of m2644 for
	/// a single z12809 form.
	/// </summary>
	[System.Serializable()]
	public class QueryClosure2 : ClosureAtom
	{
		
		/// <summary>
		/// Same body as ApplyLookupWithNil in MatchClosure3: z12997 is looked up and applied to an
		/// empty list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyLookupNil(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.z12997).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}
		/// <summary>
		/// crossCons onto nil wraps the value of m2644 in a one-element list, which becomes the
		/// argument list for the value of m2624.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CrossConsLookup(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2624).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}
		/// <summary>
		/// Only a one-element argument list is matched; (A) continues with A and an empty frame,
		/// any other length gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame fr0 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					return MatchAndFlatten(exp.car, fr0, env, globals);
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Every frame produced by the m2624 pattern goes through label 1 of call, which adds a
		/// z12761 binding holding the argument as passed in here, not the helper's returned value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAndFlatten(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _witness1_ = null;
			
			_witness1_ = MatchFunctorArguments(exp, cframe, env, globals);
			return _witness1_.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] {exp, env, globals}));
		}
		/// <summary>
		/// The frame returned by addBinding carries z12761 bound to exp, so body code can look up
		/// z12761 once this frame is adjoined.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddBindingFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(((Zenletia.Kablok.Runtime.evaluator.environments.Binding) new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp))));
			
			return cframe;
		}
		/// <summary>
		/// Like MatchFunctor in MatchClosure3 but for m2624, and the tail is checked by
		/// ConfirmArgsEnd, which requires one further element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArguments(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624))
				!= null)
			{
				return ConfirmArgsEnd(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly one element after the functor: with X as that element the tail is (X),
		/// its cdr is nil and the frame is returned; a tail of () or (X Y) gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ConfirmArgsEnd(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					return cframe;
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Two steps in fixed order: first m2772 is defined as the forced result of applying the
		/// m2766 executor built from z12761's value to a one-element list holding m2644's value;
		/// then m2760's value is applied to m2772 and z12761.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndSolve(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
			
			// The second step looks up m2772, so it must run after the definition above;
			// forceAllSolutions makes it run fully even though its result is discarded.
			env.lookupVariable(KnownSymbols.m2760).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) env.lookupVariable(KnownSymbols.m2772).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
			// Returns the value defined in the first step, looked up again from env.
			return env.lookupVariable(KnownSymbols.m2772);
		}
		/// <summary>
		/// Only a one-element argument list is matched, starting from an empty frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtractSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame fr0 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				if ((exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				{
					return MatchArgumentFunctor(exp.car, fr0, env, globals);
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Accepts the single argument as a z12809 form; the remaining elements go to
		/// ConfirmArgsEnd2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArgumentFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809))
				!= null)
			{
				return ConfirmArgsEnd2(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Unlike ConfirmArgsEnd in this class, this requires an empty tail, so only a bare z12809
		/// form with no further elements matches.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ConfirmArgsEnd2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return cframe;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Returns the current value of m2644 from env; the matched frame adds no bindings, so the
		/// lookup sees the closure's own environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupArgumentList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		/// <summary>
		/// Three labels: 0 and 2 adjoin the head frame of a stream and run a body with state[0] as
		/// Globals, while 1 receives a single frame and adds the z12761 binding.
		/// </summary>
		override
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			
			switch ( label )
			 {
				case  0:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
					result = LookupArgumentList(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
					break;
				case  1:
					// Here arg is the frame itself, not a stream, and state holds exp, env and
					// globals in that order, as packed by MatchAndFlatten.
					result = AddBindingFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals) state[2]));
					break;
				case  2:
					// As with label 0, the extended environment goes through the static
					// addjoinresult before DefineAndSolve reads it.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
					result = DefineAndSolve(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
					break;
			} // end switch
			return result;		} // end call
		private int closureid = 0;
		public QueryClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):
		base(env) { this.closureid = cid; }
		override
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable candidate = null;
			
			// Ids outside 0 to 3 leave both candidate and result null, so apply returns null.
			switch ( closureid )
			 {
				// Only an empty argument list matches; PairFrame.nil stands in as the candidate so
				// its head gives an empty frame.
				case  3:
					if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					{
						candidate = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = ApplyLookupNil(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) candidate.getHead()), globals);
					}
					else
					{
						candidate = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					}
					break;
				// Same shape as id 3, but the body applies m2624 to the wrapped value of m2644.
				case  2:
					if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					{
						candidate = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = CrossConsLookup(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) candidate.getHead()), globals);
					}
					else
					{
						candidate = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					}
					break;
				// The frames from ParseSingleArgument already carry the z12761 binding, which
				// DefineAndSolve reads after the adjoin; with z12789 the body runs lazily for each
				// frame through label 2.
				case  1:
					candidate = ParseSingleArgument(args, env, globals);
					if ((candidate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					{
						if ((exp != KnownSymbols.z12789))
						{
							result = DefineAndSolve(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) candidate.getHead()), globals);
						}
						else
						{
							result = candidate.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] {globals}));
						}
					}
					break;
				// Returns m2644's value for a single bare z12809 form, at once or lazily for each
				// frame through label 0 when exp is z12789.
				case  0:
					candidate = ExtractSingleArgument(args, env, globals);
					if ((candidate != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
					{
						if ((exp != KnownSymbols.z12789))
						{
							result = LookupArgumentList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) candidate.getHead()), globals);
						}
						else
						{
							result = candidate.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {globals}));
						}
					}
					break;
			} // end switch
			// Same fallback as MatchClosure3: empty stream for z12789, a symbol exp returned as
			// is, anything else throws OutOfTheLanguageException.
			if ((candidate == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
			{
				if ((exp == KnownSymbols.z12789))
				{
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
				{
					result = exp;
				}
				else
				{
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				}
			}
			return result;		} // end apply
	} // end closureatom
}
