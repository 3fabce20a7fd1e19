/*
 * Implements four typing rules in one closure object, with the constructor's closure id choosing
 * the rule. One rule folds three or more types through TyperHighestNumericType, and one calls
 * TyperHighestNumericType2 on two dereferenced operands. The other two check that a DoubleKeyword
 * or IntegerKeyword form is followed by a second form, then return one of the two. apply first
 * parses the argument list into a binding frame, where each parse yields either a frame or
 * KStream.theEmptyStream, and then evaluates the rule's result in the closure's environment
 * extended with that frame. Multi-step matches chain through flatmap and interleave, using
 * GenericInternalFunction and GenericPromise objects that carry a label and a state array, and
 * call routes each label back to the method that continues the match. Under CallXOperator, results
 * remain streams over matching frames; otherwise the head frame is used, and a failed match
 * returns a symbol argument unchanged or throws OutOfTheLanguageException.
 */
namespace PHPTyper.Closures5
{
	[global::System.Serializable]
	public class BindingFormClosure:global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// cid picks the rule that apply runs, and only 0 to 3 have cases. env goes to the base
		/// ClosureAtom and is the environment that apply and call extend with parsed frames.
		/// globals is not stored here.
		/// </summary>
		public BindingFormClosure(int cid, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) :base(env)
		{
			this.closureid=cid;
		}

		/// <summary>
		/// Read only by apply's switch; an id with no case leaves evaluated null, so apply skips
		/// the failure branch and returns null.
		/// </summary>
		private int closureid=0;

		/// <summary>
		/// Entry for id 3. It binds Type1, Type2 and Type3 to the first three arguments in order,
		/// and each step fails with KStream.theEmptyStream if the list has run out. For args (a b c
		/// d e) the frame holds Type1=a, Type2=b, Type3=c, and AddSegmentBinding adds Rest over (d
		/// e); (a b) gives the empty stream, and (a b c) leaves Rest over the empty list.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseTripleBindings(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			{
				// addBinding hands back the extended frame, so every step reassigns frame and the
				// bindings accumulate from the empty PairFrame.
				global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					// Each argument is cast to Flowable, so the list elements must already be
					// Flowable values.
					frame=frame.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.Type1, (global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car)));
					exp=exp.cdr;
				}
				else
				{
					return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					frame=frame.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.Type2, (global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car)));
					exp=exp.cdr;
				}
				else
				{
					return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					frame=frame.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.Type3, (global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car)));
					exp=exp.cdr;
				}
				else
				{
					return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				// exp now points past the third argument and is passed as both parameters;
				// AddSegmentBinding reads only the first.
				return this.AddSegmentBinding(exp, exp, frame, env, globals);
			}
		}

		/// <summary>
		/// Wraps the unconsumed tail in a SegmentAtom that ends at nil, binds it to Rest and
		/// returns the extended frame as the parse result. ApplyCrossProduct later adds it with
		/// crossAppend.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.Rest, (global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
		}

		/// <summary>
		/// Calls the function bound to TyperHighestNumericType twice. The first call gets the list
		/// (Type1 Type2); the second gets a list headed by that first result, then Type3, then Rest
		/// added by crossAppend. With bindings a, b, c and Rest over (d e), this is H(H(a, b), c,
		/// Rest), so the first two types are combined before the rest join in. Both calls pass null
		/// as the expression argument.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyCrossProduct(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.TyperHighestNumericType).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.TyperHighestNumericType).apply(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.Type1).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.Type2).crossCons((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.Type3).crossCons(env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.Rest).crossAppend((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
		}

		/// <summary>
		/// Entry for id 2. Length() is checked first, so exactly two arguments are accepted, bound
		/// to Type1 and Type2 in order. (a), (a b c) or an empty list give KStream.theEmptyStream.
		/// On success the frame itself is the parse result.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairArguments(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			{
				global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (exp.Length() == 2)
				{
					frame=frame.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.Type1, (global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car)));
					exp=exp.cdr;
					frame=frame.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.Type2, (global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car)));
					exp=exp.cdr;
					return frame;
				}
				else
				{
					return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			}
		}

		/// <summary>
		/// Type1 and Type2 are each wrapped by MUtils.the_sexecuting with Deref and applied to an
		/// empty argument list. The two results, in that order, form the argument list for the
		/// function bound to TyperHighestNumericType2.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySexecutingPairs(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.TyperHighestNumericType2).apply(global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(global::PHPTyper.Closures5.TyperSymbols.Deref, env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.Type1)).apply((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(global::PHPTyper.Closures5.TyperSymbols.Deref, env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.Type2)).apply((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}

		/// <summary>
		/// Entry for id 1. EvaluateHead requires the first argument to pass the DoubleKeyword check
		/// with nothing after its head, and yields a frame binding ASymbol to that argument.
		/// flatmap label 5 then sends each such frame, along with the remaining arguments, to
		/// EvaluateSingleElement. An empty argument list fails at once.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequence(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			{
				global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					// The remaining list, env and globals travel in the state array because the
					// continuation runs later through call, which only receives the frame as arg.
					return this.EvaluateHead((exp.car), frame, env, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[]{exp.cdr, env, globals}));
				}
				else
				{
					return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			}
		}

		/// <summary>
		/// Exactly one argument must remain: for (x) matching continues with x, while () or (x y)
		/// fail, so id 1 matches only two-argument lists.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingleElement(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return (this.InterleaveWithPromise((exp.car), cframe, env, globals));
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Tries the second argument in two ways: as a DoubleKeyword form now through
		/// ValidateLeadingFunctor, and as an IntegerKeyword form later through a GenericPromise
		/// routed to label 4. interleave merges both alternatives, and since each check returns its
		/// incoming frame on success, the ASymbol binding survives either way.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveWithPromise(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The frame is saved into the promise's state, because label 4 in call ignores arg and
			// reads its frame from state[1].
			global::Zenletia.Kablok.Runtime.evaluator.environments.Frame savedFrame=cframe;
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream=null;
			stream=this.ValidateLeadingFunctor(exp, cframe, env, globals);
			return stream.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[]{exp, savedFrame, env, globals}));
		}

		/// <summary>
		/// Target of label 4, which runs the deferred IntegerKeyword alternative.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFunctorTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return this.ValidateFunctorTail(exp, cframe, env, globals);
		}

		/// <summary>
		/// Succeeds only when wfeFunctorCheckExpression accepts exp under IntegerKeyword and
		/// FinishFrameIfNoArgs finds a nil cdr; the result is then the unchanged frame.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateFunctorTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// exp is replaced by the checker's result, where null means no match; a non-null
			// result is cast to Compound, so it must be one.
			if ((exp=(global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, global::PHPTyper.Closures5.TyperSymbols.IntegerKeyword))) != null)
			{
				return (this.FinishFrameIfNoArgs((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr), cframe, env, globals));
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Success returns the frame itself as the result; any remaining tail fails.
		/// FinishFrameIfNoRest, FinishOperatorTail, FinishResultTail and FinishOperandTail apply
		/// the same test for their own callers.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishFrameIfNoArgs(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// DoubleKeyword alternative for id 1's second argument, using the same shape test as
		/// ValidateFunctorTail.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateLeadingFunctor(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp=(global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, global::PHPTyper.Closures5.TyperSymbols.DoubleKeyword))) != null)
			{
				return (this.FinishFrameIfNoRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr), cframe, env, globals));
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Nil tail keeps the frame; anything else rejects the DoubleKeyword alternative.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishFrameIfNoRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Checks id 1's first argument under DoubleKeyword and flatmaps each surviving frame
		/// through label 3. The state array holds the caller's exp, not the checker's result, so
		/// the original argument is what gets bound.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateHead(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream=null;
			stream=this.ValidateOperatorTail(exp, cframe, env, globals);
			return stream.flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[]{exp, env, globals}));
		}

		/// <summary>
		/// Binds ASymbol to the whole first argument; apply and label 6 read it back through
		/// LookupSourceBinding, so id 1 evaluates to its first argument.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSourceBinding(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.ASymbol, (global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
		}

		/// <summary>
		/// DoubleKeyword shape test for id 1's first argument; the reassignment of exp stays local
		/// to this method.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateOperatorTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp=(global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, global::PHPTyper.Closures5.TyperSymbols.DoubleKeyword))) != null)
			{
				return (this.FinishOperatorTail((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr), cframe, env, globals));
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Nil tail keeps the frame for AddSourceBinding; any tail fails the first argument.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishOperatorTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// env must already have the matched frame adjoined, otherwise ASymbol is not among its
		/// bindings.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupSourceBinding(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.ASymbol);
		}

		/// <summary>
		/// Entry for id 0, which mirrors id 1 with the keywords swapped. The first argument must
		/// pass the IntegerKeyword check (ValidateOperandHead), and flatmap label 1 passes each
		/// frame, with the remaining arguments, to EvaluateSingleBody. The first argument gets no
		/// binding; only the second does.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBody(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			{
				global::Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					return this.ValidateOperandHead((exp.car), frame, env, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[]{exp.cdr, env, globals}));
				}
				else
				{
					return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			}
		}

		/// <summary>
		/// Exactly one argument must remain, so id 0 also accepts only two-argument lists; for (y)
		/// matching continues with y.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingleBody(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return (this.EvaluateFirstBody((exp.car), cframe, env, globals));
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Checks the second argument under DoubleKeyword only, with no IntegerKeyword alternative
		/// as in InterleaveWithPromise. Label 0 then binds the original expression for each
		/// surviving frame.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFirstBody(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream=null;
			stream=this.ValidateResultTail(exp, cframe, env, globals);
			return stream.flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{exp, env, globals}));
		}

		/// <summary>
		/// Binds BSymbol to the second argument. For (i d), with i passing the IntegerKeyword check
		/// and d the DoubleKeyword check, id 0 evaluates to d.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddResultBinding(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe=cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(global::PHPTyper.Closures5.TyperSymbols.BSymbol, (global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
		}

		/// <summary>
		/// DoubleKeyword shape test for id 0's second argument.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateResultTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp=(global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, global::PHPTyper.Closures5.TyperSymbols.DoubleKeyword))) != null)
			{
				return (this.FinishResultTail((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr), cframe, env, globals));
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Nil tail keeps the frame for AddResultBinding; any tail fails the match.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishResultTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// IntegerKeyword shape test for id 0's first argument; success returns the still-empty
		/// frame.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ValidateOperandHead(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp=(global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, global::PHPTyper.Closures5.TyperSymbols.IntegerKeyword))) != null)
			{
				return (this.FinishOperandTail((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr), cframe, env, globals));
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Nil tail keeps the frame for label 1; any tail rejects the first argument.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishOperandTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				return cframe;
			}
			else
			{
				return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Reads BSymbol from an environment already extended with the matched frame.
		/// </summary>
		public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupResultBinding(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(global::PHPTyper.Closures5.TyperSymbols.BSymbol);
		}

		/// <summary>
		/// Continuation dispatcher: each GenericInternalFunction or GenericPromise made in this
		/// class carries a label, and that label chooses the case here. For flatmap labels, arg is
		/// the frame produced by the previous step.
		/// </summary>
		public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue=null;
			switch (label)
			{
				
				// Labels 0, 1, 3 and 5 share the state layout {expression, env, globals} and take
				// the current frame from arg.
				case 0:
					returnValue=this.AddResultBinding(((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, ((global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
					break;

				case 1:
					returnValue=this.EvaluateSingleBody(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]), (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, ((global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
					break;

				case 2:
					// Labels 2, 6 and 7 finish CallXOperator evaluations. The head of arg is
					// adjoined to the closure's own env, and the result is stored in the static
					// InternalFunction.addjoinresult before the lookup reads it. Their state holds
					// only globals.
					global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()));
					returnValue=this.LookupResultBinding(global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
					break;

				case 3:
					returnValue=this.AddSourceBinding(((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, ((global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
					break;

				// Label 4 comes from the promise and takes its frame from state[1] instead of arg.
				case 4:
					returnValue=this.EvaluateFunctorTail(((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], ((global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]), ((global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
					break;

				case 5:
					returnValue=this.EvaluateSingleElement(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]), (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, ((global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((global::Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
					break;

				case 6:
					global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()));
					returnValue=this.LookupSourceBinding(global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
					break;

				case 7:
					// Per-frame counterpart of id 3's direct path: each frame is evaluated with
					// ApplyCrossProduct in its own extended environment.
					global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()));
					returnValue=this.ApplyCrossProduct(global::Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
					break;

			}
			// A label outside 0 to 7 leaves returnValue null.
			return returnValue;
		}

		//DIRECTIVES TO INVOKE TO METHOD AS FUNCTION AS WELL AS THE CONTINUATION CLOSURES
		public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// args is the argument list to match and exp is the caller's expression. When exp is
			// CallXOperator, results stay streams over every matching frame; any other exp asks
			// for a direct value from the head frame.
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue=null;
			global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable evaluated=null;

			// Each case parses args into a frame first. On success the rule's result is evaluated
			// in env adjoined with that frame; on failure evaluated holds the empty stream for the
			// check below.
			switch (this.closureid)
			{
				
				case 3:
					evaluated=this.ParseTripleBindings(args, env, globals);
					if (evaluated != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						if (exp != global::PHPTyper.Closures5.TyperSymbols.CallXOperator)
						{
							// Direct path: only evaluated's head is adjoined, so when several
							// frames match, the value comes from the first.
							returnValue=this.ApplyCrossProduct(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)evaluated.getHead()), globals);
						}
						else
						{
							// flatmap runs label 7 on each frame, so every match is evaluated in
							// its own extended environment.
							returnValue=evaluated.flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, new object[]{globals}));
						}
					}
					break;

				case 2:
					// Id 2 has no CallXOperator branch and always evaluates directly from the head
					// frame.
					evaluated=this.BindPairArguments(args, env, globals);
					if (evaluated != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						returnValue=this.ApplySexecutingPairs(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)evaluated.getHead()), globals);
					}
					break;

				case 1:
					// Id 1 evaluates to the first argument (ASymbol) when a DoubleKeyword form is
					// followed by either a DoubleKeyword or an IntegerKeyword form.
					evaluated=this.EvaluateSequence(args, env, globals);
					if (evaluated != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						if (exp != global::PHPTyper.Closures5.TyperSymbols.CallXOperator)
						{
							returnValue=this.LookupSourceBinding(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)evaluated.getHead()), globals);
						}
						else
						{
							returnValue=evaluated.flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[]{globals}));
						}
					}
					break;

				case 0:
					// Id 0 evaluates to the second argument (BSymbol) when an IntegerKeyword form
					// is followed by a DoubleKeyword form.
					evaluated=this.EvaluateBody(args, env, globals);
					if (evaluated != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						if (exp != global::PHPTyper.Closures5.TyperSymbols.CallXOperator)
						{
							returnValue=this.LookupResultBinding(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)evaluated.getHead()), globals);
						}
						else
						{
							returnValue=evaluated.flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[]{globals}));
						}
					}
					break;

			}
			// Failure handling shared by every id. Under CallXOperator the empty stream is
			// returned. Otherwise a SymbolAtom exp is returned unchanged as the value, and any
			// other exp raises OutOfTheLanguageException. For example, id 2 given three arguments
			// with a symbol exp simply returns that symbol.
			if (evaluated == global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				
				if (exp == global::PHPTyper.Closures5.TyperSymbols.CallXOperator)
				{
					returnValue=global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
				{
					if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					{
						returnValue=exp;
					}
					else
					{
						throw(new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp));
					}
				}
			}
			return returnValue;
		}
	}
}
