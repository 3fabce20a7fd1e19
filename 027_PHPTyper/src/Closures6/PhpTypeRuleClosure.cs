/*
 * Runs one of four pattern-matching rules as a single closure; the id given to the constructor
 * picks which rule apply runs. apply matches the argument list with a chain of matcher methods,
 * each of which returns either a Frame of bindings or KStream.theEmptyStream. It then evaluates
 * the rule body in the closure's environment extended by that frame. Matches that can yield
 * several frames are continued with flatmap or interleave through GenericInternalFunction or
 * GenericPromise objects, which carry a label and a state array and return through call. When
 * nothing matches, apply's second argument decides the outcome: an empty stream, that argument
 * itself if it is a symbol, or an exception.
 */
using System;
namespace PHPTyper.Closures6
{
	[System.Serializable]
	public class PhpTypeRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Entry matcher for rule 3. It accepts only an argument list of exactly one element, so
		/// (x) passes while () and (x y) give the empty stream. Matching starts from the empty
		/// PairFrame.nil, so the only bindings are those the pattern adds.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return ExpandSingleArgument(exp.car, a, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Matches the single argument against the m2624 pattern, then maps every resulting frame
		/// through call label 4, which also binds z12761 to the whole argument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
			a = CheckFunctorAndRest(exp, cframe, env, globals);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable c = a;
			PhpTypeRuleClosure d = this;
			int e = 4;
			// The order exp, env, globals is what label 4 reads back as state[0], state[1] and
			// state[2]; the frame itself arrives as arg.
			object[] b = new object[3];
			b[0] = exp;
			b[1] = env;
			b[2] = globals;
			return c.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(d, e, b));
		}
		/// <summary>
		/// Reached through call label 4. It returns the incoming frame extended with z12761 bound
		/// to the whole argument expression, not to its operands; a Frame serves directly as the
		/// Flowable result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
			return cframe;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorAndRest(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// A non-null result from wfeFunctorCheckExpression counts as a match on functor m2624
			// and is treated as a Compound whose cdr holds the operands; for example (m2624 y)
			// hands (y) on.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null)
				return RequireSingleElement(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Adds no bindings and only checks shape: with (m2624 y) the operand list (y) matches,
		/// while (m2624) and (m2624 y z) give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of rule 3. It is identical to ApplyRuleConsequent, which serves rule 1, so editing
		/// one of them leaves the other rule unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineResultVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
			// Applies the function bound to m2760 to the two-element list (m2772 value, z12761
			// value) and forces all of its solutions; the result of this call is not kept.
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
			// The rule's value is the m2772 variable defined above, not the result of the m2760
			// call.
			return env.lookupVariable(KnownSymbols.m2772);
		}
		/// <summary>
		/// Entry matcher for rule 2, with the same exactly-one-argument check as
		/// EvaluateSingleArgument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return CheckFunctorThenEmpty(exp.car, a, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorThenEmpty(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Requires functor z12809 with nothing after it: (z12809) matches, (z12809 a) does
			// not.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null)
				return RequireEmptyList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireEmptyList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Returns the frame unchanged, so a rule 2 match carries no bindings at all.
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of rule 2. It yields the current value of m2644 from the environment and uses no
		/// match binding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadOperandList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => env.lookupVariable(KnownSymbols.m2644);
		/// <summary>
		/// Entry matcher for rule 1, which also requires exactly one argument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleType(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return ExpandAfterType(exp.car, a, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The argument may match either of two segment patterns merged by InterleaveWithPromise.
		/// Every frame from either pattern is then extended by call label 1, which binds z12761 to
		/// the whole argument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandAfterType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
			a = InterleaveWithPromise(exp, cframe, env, globals);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable c = a;
			PhpTypeRuleClosure d = this;
			// Label 1 selects BindTypedArgument in call.
			int e = 1;
			object[] b = new object[3];
			b[0] = exp;
			b[1] = env;
			b[2] = globals;
			return c.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(d, e, b));
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp));
			return cframe;
		}
		/// <summary>
		/// Tries the z12617 pattern now and hands a GenericPromise for the z12621 pattern to
		/// interleave alongside those results.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveWithPromise(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Keeps the incoming frame so that the deferred z12621 match starts from the same
			// frame as the first alternative.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame a = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable b = null;
			b = MatchSegmentFunctor(exp, cframe, env, globals);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable d = b;
			PhpTypeRuleClosure e = this;
			// Label 0 routes the promise to DispatchPredicate; state[1] carries the saved frame.
			int f = 0;
			object[] c = new object[4];
			c[0] = exp;
			c[1] = a;
			c[2] = env;
			c[3] = globals;
			return d.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(e, f, c));
		}
		/// <summary>
		/// Target of call label 0, the deferred second alternative of InterleaveWithPromise.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchPredicate(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => MatchFunctorRest(exp, cframe, env, globals);
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorRest(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Matches functor z12621 and passes its operand list on to be bound as a segment.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null)
				return MatchSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Passes the operand list both as exp and as iseg; BindSegment builds the segment from exp
		/// only.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindSegment(exp, exp, cframe, env, globals);
		/// <summary>
		/// Binds m2614 to a SegmentAtom over the operands up to the nil end, so (z12621 a b) binds
		/// m2614 to a segment over (a b). The assignment expression also serves as the return
		/// value, the extended frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The first alternative works like MatchFunctorRest but with functor z12617. Both bind
			// m2614, so later code reads the same variable whichever alternative matched.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null)
				return MatchSegmentRest(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => BindSegmentFromRest(exp, exp, cframe, env, globals);
		/// <summary>
		/// Same binding as BindSegment: m2614 becomes a segment over the operands after z12617.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFromRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		/// <summary>
		/// Body of rule 1, with the same steps as DefineResultVariable. It defines m2772 from the
		/// m2766 form over z12761 applied to the m2644 value, applies m2760 to m2772 and z12761,
		/// and returns m2772.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRuleConsequent(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
			env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2772);
		}
		/// <summary>
		/// Entry matcher for rule 0. It tests the argument with a type check instead of a functor
		/// pattern and builds its frame directly, with no stream step.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeOfOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame a = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				// The single argument must satisfy isType for z12765; only then is z12761 bound to
				// it, otherwise the rule fails with the empty stream.
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
					a = a.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				// A successful type check yields exactly one frame, holding the single z12761
				// binding.
				return a;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of rule 0. It applies the function bound to z12617 to (m2644 value, z12761 value),
		/// wraps that result in the m2678 form and applies it to an empty argument list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyPredicateRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		/// <summary>
		/// Continuation entry for GenericInternalFunction and GenericPromise. The label picks the
		/// step and state holds what the scheduling site stored. Labels 1 and 4 receive the
		/// upstream frame in arg, while labels 2, 3 and 5 adjoin arg's head frame to the closure's
		/// env.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null;
			switch (label)
			{
				case 0:
				{
					a = DispatchPredicate((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					break;
				}
				case 1:
				{
					a = BindTypedArgument((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				}
				case 2:
				{
					// The adjoined environment passes through the static
					// InternalFunction.addjoinresult field before use; label 2 runs rule 1's body
					// on it.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					a = ApplyRuleConsequent(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				}
				case 3:
				{
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					// Label 3 runs rule 2's body on the adjoined environment.
					a = ReadOperandList(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				}
				case 4:
				{
					// Label 4 extends the frame from the m2624 match with the z12761 binding.
					a = BindArgument((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				}
				case 5:
				{
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					// Label 5 runs rule 3's body on the adjoined environment.
					a = DefineResultVariable(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				}
			}

			return a;
		}
		/// <summary>
		/// Rule selector fixed at construction; apply handles the values 0 to 3.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Only env goes to the base closure; globals is not stored here, because apply receives it
		/// on every call.
		/// </summary>
		public PhpTypeRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) => closureid = cid;
		/// <summary>
		/// args is the argument list to match. exp is compared with KnownSymbols.z12789 to choose
		/// how results are produced and, after a failed match, decides between an empty result,
		/// returning exp, or throwing.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable a = null, b = null;
			object[] d;
			// Each case first runs its matcher into b. When exp is z12789, every frame of b is
			// mapped lazily through flatmap; otherwise only b's first frame is used and the body
			// runs at once.
			switch (closureid)
			{
				case 3:
				{
					b = EvaluateSingleArgument(args, env, globals);
					if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if (exp != KnownSymbols.z12789)
							a = DefineResultVariable(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)b.getHead()), globals);
						else
						{
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable e = b;
							PhpTypeRuleClosure f = this;
							// Lazy path: call label 5 runs DefineResultVariable for each frame;
							// globals is the only state needed, since env comes from the closure
							// itself.
							int g = 5;
							d = new object[1];
							d[0] = globals;
							a = e.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(f, g, d));
						}

					break;
				}
				case 2:
				{
					b = DispatchSingleElement(args, env, globals);
					if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if (exp != KnownSymbols.z12789)
							a = ReadOperandList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)b.getHead()), globals);
						else
						{
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable h = b;
							PhpTypeRuleClosure i = this;
							// Label 3 makes call run ReadOperandList for each matching frame.
							int j = 3;
							d = new object[1];
							d[0] = globals;
							a = h.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(i, j, d));
						}

					break;
				}
				case 1:
				{
					b = MatchSingleType(args, env, globals);
					if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if (exp != KnownSymbols.z12789)
							a = ApplyRuleConsequent(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)b.getHead()), globals);
						else
						{
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable k = b;
							PhpTypeRuleClosure l = this;
							// Label 2 makes call run ApplyRuleConsequent for each frame from
							// either segment alternative.
							int m = 2;
							d = new object[1];
							d[0] = globals;
							a = k.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(l, m, d));
						}

					break;
				}
				case 0:
				{
					// Rule 0 has no z12789 branch, because its matcher yields a single frame; the
					// body always runs directly on that frame.
					b = CheckTypeOfOperand(args, env, globals);
					if (b != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						a = ApplyPredicateRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)b.getHead()), globals);
					break;
				}
			}

			// On a failed match, exp equal to z12789 gives the empty stream, a SymbolAtom exp is
			// returned as the result itself, and any other exp raises OutOfTheLanguageException
			// carrying it.
			if (b == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					a = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					a = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return a;
		}
	}
}
