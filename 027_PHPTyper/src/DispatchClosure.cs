/*
 * Runs four argument-matching procedures in one closure class, chosen by an integer id fixed when
 * the closure is built. apply matches the argument list against the chosen clause's pattern and
 * builds a frame that binds S, A, B, R or Res. If the match succeeds, it extends the captured
 * environment with that frame and evaluates the clause body, which calls procedures looked up by
 * symbol in that environment. Conditionals inside a body are ifinternalfunction continuations that
 * come back into ifmethod by numeric label, while chained matching and per-frame evaluation use
 * GenericInternalFunction continuations that come back through call. If no pattern matches, apply
 * returns the empty stream or the symbol itself, or throws.
 */
namespace PHPTyper
{
	using System;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

	/// <summary>
	/// A closure whose behaviour depends only on closureid. Every body runs in the environment
	/// handed to the base ClosureAtom, extended with the frame that the argument match built.
	/// </summary>
	[Serializable]
	public class DispatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// The env given here becomes the base closure's environment, which apply, ifmethod and
		/// call all extend with adjoin. The globals parameter is not stored.
		/// </summary>
		public DispatchClosure (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base (env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Selects the clause in apply (0 to 3). The constructor's assignment runs after this
		/// initializer, so the id passed at construction is the one that counts.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// Each case follows the same pattern: match args into a frame stream st, and if st is not
		/// the empty stream, evaluate the body in env adjoined with a frame. exp identifies the
		/// call form, and it decides both how matched frames are consumed and what happens when
		/// nothing matches.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
							Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable st = null;
			switch (closureid) {
				// Clause 3 expects exactly one argument, bound to S, and evaluates
				// ApplyUnaryOperator with it.
				case 3:
					st = BindUnaryArgument (args, env, globals);
					if (st != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						r = ApplyUnaryOperator (env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)st.getHead()),
							     globals);
					break;
				// Clause 2 also expects exactly one argument bound to S, but evaluates
				// WrapInCollection.
				case 2:
					st = BindUnaryValue (args, env, globals);
					if (st != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						r = WrapInCollection (env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)st.getHead()),
							     globals);
					break;
				// Clause 1 expects a non-empty segment followed by exactly one more value. It
				// binds A to the segment's first element, R to the rest and Res to the value.
				case 1:
					st = EvaluateRestArguments (args, env, globals);
					if (st != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
						// Except for CallXOperator, only the first matched frame is used. For
						// CallXOperator, every frame in st is passed through call label 2, which
						// runs DefineMatchResult once per frame.
						if (exp != TyperSymbols.CallXOperator)
							r = DefineMatchResult (env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)st.getHead()),
								     globals);
						else
							r = st.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 2, new object[] { globals }));
					}
					break;
				// Clause 0 expects a single segment argument of at least two elements, binding A
				// and B to the first two and R to the rest. For CallXOperator, frames go through
				// call label 0 and DefineAndCons instead of only the head frame being used.
				case 0:
					st = ParseSingleArgument (args, env, globals);
					if (st != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
						if (exp != TyperSymbols.CallXOperator)
							r = DefineAndCons (env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)st.getHead()),
								     globals);
						else
							r = st.flatmap (new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 0, new object[] { globals }));
					}
					break;
			}

			// Nothing matched. A CallXOperator call yields no solutions, a symbol expression
			// evaluates to itself, and any other expression raises OutOfTheLanguageException.
			if (st == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				if (exp == TyperSymbols.CallXOperator)
					r = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					r = exp;
				else
					throw new OutOfTheLanguageException (exp);
			}
			return r;
		}

		/// <summary>
		/// Target of the ifinternalfunction continuations created in this class. Each one carries
		/// two labels for the two outcomes of the preceding test, and the labels come in pairs
		/// 797/798 through 809/810. env is the adjoined environment that the continuation captured.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod (int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
			switch (label) {
				// Reached from ApplyUnaryOperator's second conditional. It tests S with
				// IsStringAndArray and branches again to 801 or 802.
				case 809:
					r = env.lookupVariable(TyperSymbols.IsStringAndArray).apply(env.lookupVariable(TyperSymbols.SAtom).crossCons(
						Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).
						flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(802, 801, this, env, globals));
					break;
				// The other outcome of ApplyUnaryOperator's second conditional runs the lattice,
				// sort and strength resolution in DefineAndFilter.
				case 810:
					r = DefineAndFilter (env, globals);
					break;
				// Labels 807 and 808 turn the CategoryConflict result into one of the two global
				// booleans, and the chained 809/810 conditional then tests that boolean.
				case 807:
					r = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				case 808:
					r = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				// One of DefineAndFilter's final outcomes returns the sorted segment B unchanged.
				case 805:
					r = env.lookupVariable(TyperSymbols.BAtom);
					break;
				// The other outcome groups B by strength with GetAllSameStrength and passes that
				// result to ResolveSameStrength.
				case 806:
					r = env.lookupVariable(TyperSymbols.ResolveSameStrength).apply(env.lookupVariable(TyperSymbols.GetAllSameStrength).apply(
						env.lookupVariable(TyperSymbols.BAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).
						crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					break;
				// Labels 803 and 804 turn the IsEmptySegment test on B into a global boolean
				// before the 805/806 conditional.
				case 803:
					r = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				case 804:
					r = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				// Labels 801 and 802 call a keyword procedure with no arguments, depending on the
				// IsStringAndArray test.
				case 801:
					r = env.lookupVariable(TyperSymbols.UnresolvedKeyword).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
					break;
				case 802:
					r = env.lookupVariable(TyperSymbols.StringKeyword).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
					break;
				// R is not known to be empty here, so the head of R is compared with A by
				// strength.
				case 799:
					r = MatchSexecuting (env, globals);
					break;
				// This outcome of the IsEmptySegment test on R returns the Result that
				// DefineMatchResult built. Label 797 below does the same for the strength
				// comparison.
				case 800:
					r = env.lookupVariable(TyperSymbols.Result);
					break;
				case 797:
					r = env.lookupVariable(TyperSymbols.Result);
					break;
				// Continues by passing R and the Result built so far to GetAllSameStrength, which
				// is looked up from the environment and not defined in this class.
				case 798:
					r = env.lookupVariable(TyperSymbols.GetAllSameStrength).apply(env.lookupVariable(TyperSymbols.RAtom).crossCons(
						env.lookupVariable(TyperSymbols.Result).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
					break;
			}
			return r;
		}

		/// <summary>
		/// Pattern for clause 3. It succeeds only on a one-element list, for example (x) gives S =
		/// x, and it returns the one-binding frame itself as the stream. Both () and (x y) give the
		/// empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindUnaryArgument (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.environments.Frame iframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {iframe = iframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SAtom,exp.car));return iframe;} else  return KStream.theEmptyStream;}
		/// <summary>
		/// Applies CategoryConflict to S, converts the result to a boolean through labels 807/808,
		/// and then branches on that boolean through labels 809/810.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyUnaryOperator (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
			env.lookupVariable(TyperSymbols.CategoryConflict).apply(env.lookupVariable(TyperSymbols.SAtom).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).
				flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(808, 807, this, env, globals)).
				flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(810, 809, this, env, globals));

		/// <summary>
		/// Defines A as Lattice(S) and B as a copy of A, replaces B with BubbleSort(A), then tests
		/// whether B is empty. forceAllSolutions is called on each definition before the next step
		/// reads the variable.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndFilter (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Sexp)env.defineVariable(TyperSymbols.AAtom, 
				env.lookupVariable(TyperSymbols.Lattice).apply(env.lookupVariable(TyperSymbols.SAtom).crossCons(
			    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TyperSymbols.BAtom,env.lookupVariable(TyperSymbols.AAtom))).forceAllSolutions();
			// B was defined just above in this environment, so this assignment replaces the copied
			// A with the sorted segment.
			env.setVariable(TyperSymbols.BAtom, 
				env.lookupVariable(TyperSymbols.BubbleSort).apply(env.lookupVariable(TyperSymbols.AAtom).crossCons(
			    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
			// The emptiness test becomes a boolean through 803/804, and that boolean selects
			// between returning B (805) and resolving its same-strength groups (806).
			return env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.BAtom).crossCons(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).
			    flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(804, 803, this, env, globals)).
				flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(806, 805, this, env, globals));
		}

		/// <summary>
		/// Pattern for clause 2. It behaves like BindUnaryArgument: exactly one argument, bound to
		/// S, or the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindUnaryValue (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.environments.Frame iframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {iframe = iframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SAtom,exp.car));return iframe;} else  return KStream.theEmptyStream;}
		/// <summary>
		/// Calls GetAllSameStrength with S and the result of applying Segment to no arguments,
		/// giving the two-argument list (S seg).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable WrapInCollection (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) => 
			env.lookupVariable(TyperSymbols.GetAllSameStrength).apply(env.lookupVariable(TyperSymbols.SAtom).crossCons(
			           env.lookupVariable(TyperSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).
			           crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			    ), null, globals);

		/// <summary>
		/// First step of clause 1's match. It needs a first argument that is a non-empty segment,
		/// then flatmaps each resulting frame into call label 1 with the remaining arguments, env
		/// and globals as state so that the last argument can be bound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateRestArguments (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{Zenletia.Kablok.Runtime.evaluator.environments.Frame iframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
			    // For args ([t1 t2 t3] x), this step binds A = t1 and R = [t2 t3], and label 1
			    // then binds Res = x.
			    return EvaluateSegmentArgument(exp.car, iframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction (this, 1, new object[] {exp.cdr, env, globals}));
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Final step of clause 1's match. Exactly one argument must remain, and it is added to the
		/// incoming frame as Res. Zero or several remaining arguments give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstArgument (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Res,exp.car));return cframe;} else  return KStream.theEmptyStream;}

		/// <summary>
		/// Only a SegmentAtom can match. Any other first argument ends clause 1 with the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSegmentArgument (Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{if (exp is SegmentAtom) {return BindSegmentHead (((SegmentAtom)exp).segmentValue (), cframe, env, globals);} else  return KStream.theEmptyStream;}

		/// <summary>
		/// An empty segment fails the match. Otherwise A takes the first element and the rest goes
		/// on to BindSegmentRest.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentHead (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.AAtom,exp.car));exp = exp.cdr;} else{return KStream.theEmptyStream;}			return BindSegmentRest(exp, exp, cframe, env, globals);}

		/// <summary>
		/// Binds R to a new segment holding whatever elements remain, which may be none. The iseg
		/// parameter is not read.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.RAtom,new SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));

		/// <summary>
		/// Defines Result as ConsSegment(A, Res) and forces it, then tests whether R is empty. The
		/// 799/800 branch either returns Result or compares strengths first.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineMatchResult (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Sexp)env.defineVariable(TyperSymbols.Result, env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.AAtom).crossCons(
				env.lookupVariable(TyperSymbols.Res).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
			// Continues to label 799 or 800 depending on the IsEmptySegment test on R.
			return env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.RAtom).crossCons(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).
				flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(800, 799, this, env, globals));
		}

		/// <summary>
		/// Defines NextT as SegmentFirst(R), the element after A, and then compares the Strength of
		/// NextT with the Strength of A. The comparison uses MUtils.the_sexecuting, and its outcome
		/// goes to label 797 or 798.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSexecuting (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Sexp)env.defineVariable(TyperSymbols.NextT, env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.RAtom).crossCons(
				Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
			// One outcome (797) returns Result as it is, and the other (798) hands R and Result to
			// GetAllSameStrength.
			return env.lookupVariable(TyperSymbols.IsEqual).apply(MUtils.the_sexecuting(TyperSymbols.Strength, env.lookupVariable(TyperSymbols.NextT)).crossCons(
				MUtils.the_sexecuting(TyperSymbols.Strength, env.lookupVariable(TyperSymbols.AAtom)).crossCons(
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).
				flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(798, 797, this, env, globals));
		}

		/// <summary>
		/// Pattern for clause 0. Exactly one argument is required, and it must match
		/// BindSegmentArgument. For example ([t1 t2 t3]) gives A = t1, B = t2 and R = [t3].
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ParseSingleArgument (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.environments.Frame iframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) return BindSegmentArgument (exp.car, iframe, env, globals); else  return KStream.theEmptyStream;}

		/// <summary>
		/// Non-segment arguments fail the match with the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentArgument (Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{if (exp is SegmentAtom) {return BindTwoArguments (((SegmentAtom)exp).segmentValue (), cframe, env, globals);} else  return KStream.theEmptyStream;
		}

		/// <summary>
		/// The segment needs at least two elements. With one or none, the empty stream is returned
		/// before any binding is used, and a two-element segment leaves R empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArguments (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.AAtom,exp.car));exp = exp.cdr;} else{return KStream.theEmptyStream;}
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.BAtom,exp.car));exp = exp.cdr;} else{return KStream.theEmptyStream;}
			return BindRestSegment (exp, exp, cframe, env, globals);}

		/// <summary>
		/// Same as BindSegmentRest: R becomes a segment of the remaining elements, and iseg is not
		/// read.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) =>
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.RAtom,new SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));

		/// <summary>
		/// Defines TypePriorities from A, then rebuilds the whole segment and calls
		/// ResolveSameStrength with it and the priorities.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndCons (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		       	((Sexp)env.defineVariable(TyperSymbols.TypePriorities, env.lookupVariable(TyperSymbols.GetTypePriorities).apply(env.lookupVariable(TyperSymbols.AAtom).crossCons(
		       		Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
		       	// crossAppend splices R's elements in after A and B, so Segment receives A, B and
		       	// every element of R as separate arguments. For R = [t3] that gives Segment(t1,
		       	// t2, t3).
		       	return env.lookupVariable(TyperSymbols.ResolveSameStrength).apply(env.lookupVariable(TyperSymbols.Segment).apply(
		       		env.lookupVariable(TyperSymbols.AAtom).crossCons(
		       			env.lookupVariable(TyperSymbols.BAtom).crossCons(env.lookupVariable(TyperSymbols.RAtom).
		       				crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).
		       	crossCons(
								env.lookupVariable(TyperSymbols.TypePriorities).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
		}

		/// <summary>
		/// Continuation entry for the GenericInternalFunction objects created in this class. state
		/// holds the values captured at creation, and arg is the current stream element.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call (int label, object[] state, Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
			switch (label) {
				case 0:
					// Adjoins the frame taken from arg's head onto the closure's environment and
					// stores it in InternalFunction.addjoinresult before the body reads it.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					r = DefineAndCons (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
				case 1:
					// Resumes clause 1's match. Here arg is the frame produced by BindSegmentRest,
					// and state holds the remaining arguments, env and globals in that order.
					r = BindFirstArgument ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],
						(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,
						(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],
						(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
					break;
				case 2:
					// Like label 0, but it runs clause 1's body DefineMatchResult for the frame.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					r = DefineMatchResult (Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
					break;
			}
			return r;
		}
	}
}
