/*
 * Pattern-matches Kablok s-expressions against type-marker functor forms and turns each match into
 * a binding frame or the empty stream. Each Solve/Bind/Finish method takes an expression and a
 * frame, and returns either the extended frame (usable directly as a one-solution Flowable) or
 * KStream.theEmptyStream on failure, so callers test for that sentinel. SolveQuery computes an AST
 * type head, dispatches on the first marker form it matches, and applies the Segment function to a
 * value chosen per branch. CheckHeadMatches and CheckSecondPattern reduce a match on the
 * TypeSymbol head to Globals.TRUE or FALSE. RunCheckedQueries forces two continuation chains to
 * completion before returning a Segment result.
 */
using Zenletia.Kablok.Runtime.evaluator.atms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.signals;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper
{
	public partial class ContinuationClosure : ClosureAtom
	{
		/// <summary>
		/// Needs a list of at least two items: the first must have type TType and is bound to
		/// TAtom, the second must have type TString and is bound to AAtom, and the remaining tail
		/// goes to SolveEachAlternative. A list that is too short or an item of the wrong type
		/// fails at once with the empty stream, so no partial frame is returned.
		/// </summary>
		public Flowable SolveWithTwoBindings(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp != Compound.nil) {if (AMHelper.isType(TyperSymbols.TType, (Sexp)exp.car, env, globals)) cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
			else return KStream.theEmptyStream;
			exp = exp.cdr; }
			else return KStream.theEmptyStream;
			if (exp != Compound.nil) {if (AMHelper.isType(TyperSymbols.TString, (Sexp)exp.car, env, globals)) cframe = cframe.addBinding(new Binding(TyperSymbols.AAtom, exp.car));
			else return KStream.theEmptyStream;
			exp = exp.cdr; }
			else return KStream.theEmptyStream;
			return SolveEachAlternative(exp, cframe, env, globals);
		}
		/// <summary>
		/// Sets IsDefaultValue from the tail left after the two fixed items. For an empty tail, as
		/// in (T S), IsDefaultValue is bound to FALSE. For a tail (L) where L has type TLang,
		/// DefaultValue is bound to L and IsDefaultValue to TRUE, because (TRUE) then has exactly
		/// one element. A longer tail makes that compound too long, so BindSingleArgument yields
		/// the empty stream.
		/// </summary>
		public Flowable SolveEachAlternative(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (Compound.nil == exp) return BindSingleArgument(new Compound(Globals.FALSE, exp), cframe, env, globals);
			else {Flowable bound = BindTermOrFail(exp.car, cframe, env, globals);
			// interleave merges the TRUE-branch solutions with the FALSE-branch stream, which is
			// passed as a Forzable.
			if (bound != KStream.theEmptyStream) return BindSingleArgument(new Compound(Globals.TRUE, exp.cdr), (Frame)bound, env, globals).interleave((Forzable)BindSingleArgument(new Compound(Globals.FALSE, exp), cframe, env, globals));
			else return BindSingleArgument(new Compound(Globals.FALSE, exp), cframe, env, globals);}
		}
		/// <summary>
		/// Succeeds only when exp has type TLang, binding DefaultValue to it; the caller compares
		/// the result with the empty stream before casting it back to Frame.
		/// </summary>
		public Flowable BindTermOrFail(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if (AMHelper.isType(TyperSymbols.TLang, exp, env, globals)) cframe = cframe.addBinding(new Binding(TyperSymbols.DefaultValue, exp));
			else return KStream.theEmptyStream;
			return cframe;
		}
		/// <summary>
		/// Binds IsDefaultValue to the car of a one-element list; an empty list, or one with two or
		/// more elements, yields the empty stream.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {cframe = cframe.addBinding(new Binding(TyperSymbols.IsDefaultValue, exp.car));
			return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// The check returns the matched compound or null. Its tail must be empty, so only a
		/// ByValMarker form with no arguments succeeds, and cframe is returned unchanged.
		/// </summary>
		public Flowable SolveFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ByValMarker)) != null) return FinishEmptyArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable FinishEmptyArgs(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp == Compound.nil) return cframe;
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Same no-argument test, for OptionalMarker.
		/// </summary>
		public Flowable SolveAltFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.OptionalMarker)) != null) return FinishAltArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable FinishAltArgs(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp == Compound.nil) return cframe;
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Applies the GetAstType function to the executing form built from (Dynamic Obj) and the
		/// value of TAtom. Only the first element of the result stream is kept as the head to
		/// classify.
		/// </summary>
		public Flowable SolveQuery(Environment env, Globals globals) 
		{
			Sexp head = env.lookupVariable(TyperSymbols.GetAstType).apply(MUtils.theexecuting(new Compound(TyperSymbols.Dynamic, new Compound(TyperSymbols.Obj, Compound.nil)), env.lookupVariable(TyperSymbols.TAtom)).crossCons(Compound.nil), null, globals).getHead();
			Flowable result;
			Frame frame = PairFrame.nil;
			// Branches are tried in order and the first match wins: VoidMarker, then
			// VariantMarker, then ObjectMarker, each with no arguments. The first solution of the
			// matched frame is adjoined to env before Segment is called.
			if ((result = SolveRightFunctorForm(head, frame, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)result.getHead());
				// For a void head, Segment receives the current TypeSymbol value as its single
				// argument.
				return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(Compound.nil), null, globals);
			}
			else if ((result = SolveLeftFunctorForm(head, frame, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)result.getHead());
				// For a variant head, VariantMarker is itself called with no arguments and its
				// result is passed to Segment; the object branch below does the same with
				// ObjectMarker.
				return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.VariantMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
			}
			else if ((result = SolveListFunctorForm(head, frame, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)result.getHead());
				return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.ObjectMarker).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
			}
			else if ((result = BindRestExpr(head, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin((Frame)result.getHead());
				return CheckHeadMatches(env, globals).flatmap(new ifinternalfunction(888, 887, this, env, globals)).
				flatmap(new ifinternalfunction(890, 889, this, env, globals));
			}
			else return Globals.FALSE;
		}
		/// <summary>
		/// Turns a match on the current TypeSymbol head into Globals.TRUE or Globals.FALSE; any
		/// frames the match produces are dropped.
		/// </summary>
		public Flowable CheckHeadMatches(Environment env, Globals globals) 
		{
			Sexp head = env.lookupVariable(TyperSymbols.TypeSymbol).getHead();
			Flowable result;
			Frame frame = PairFrame.nil;
			if ((result = MatchHeadTerm(head, frame, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
			else return Globals.FALSE;
		}
		/// <summary>
		/// Puts the VariantMarker solutions first and interleaves them with a GenericPromise that
		/// holds the original arguments, so alternative 0 can later produce further solutions from
		/// the same frame.
		/// </summary>
		public Flowable MatchHeadTerm(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			Frame cframe_serialization = cframe;
			Flowable solutions;
			solutions = SolveSingleFunctor(exp, cframe, env, globals);
			return solutions.interleave(new GenericPromise(this, 0, new object[] { exp, cframe_serialization, env, globals }));
		}
		/// <summary>
		/// Expression-bodied alias for the no-argument ObjectMarker test.
		/// </summary>
		public Flowable SolveForward(Sexp exp, Frame cframe, Environment env, Globals globals) => SolveNilaryForm(exp, cframe, env, globals);
		public Flowable SolveNilaryForm(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectMarker)) != null) return FinishNilaryArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable FinishNilaryArgs(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp == Compound.nil) return cframe;
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// No-argument VariantMarker test used by MatchHeadTerm; SolveLeftFunctorForm performs the
		/// same test for SolveQuery.
		/// </summary>
		public Flowable SolveSingleFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantMarker)) != null) return FinishSingleArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable FinishSingleArgs(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp == Compound.nil) return cframe;
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Both condition chains run to completion through forceAllSolutions, and their solutions
		/// are discarded. IsBody runs first, and both finish before Segment is applied to the value
		/// of Nt.
		/// </summary>
		public Flowable RunCheckedQueries(Environment env, Globals globals) 
		{
			env.lookupVariable(TyperSymbols.IsBody).flatmap(new ifinternalfunction(874, 873, this, env, globals)).
			flatmap(new ifinternalfunction(876, 875, this, env, globals)).forceAllSolutions();
			env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new ifinternalfunction(882, 881, this, env, globals)).
			flatmap(new ifinternalfunction(884, 883, this, env, globals)).
			flatmap(new ifinternalfunction(886, 885, this, env, globals)).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Nt).crossCons(Compound.nil), null, globals);
		}
		/// <summary>
		/// Tests whether the TypeSymbol head is an ArrayMarker form with exactly one argument.
		/// BindPairArgument binds TAtom to that argument, but only the TRUE/FALSE outcome leaves
		/// this method.
		/// </summary>
		public Flowable CheckSecondPattern(Environment env, Globals globals) 
		{
			Sexp head = env.lookupVariable(TyperSymbols.TypeSymbol).getHead();
			Flowable result;
			Frame frame = PairFrame.nil;
			if ((result = SolvePairFunctorForm(head, frame, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
			else return Globals.FALSE;
		}
		public Flowable SolvePairFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArrayMarker)) != null) return BindPairArgument(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable BindPairArgument(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
			return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Always succeeds, which makes it the catch-all branch in SolveQuery.
		/// </summary>
		public Flowable BindRestExpr(Sexp expr, Frame cframe, Environment env, Globals globals) 
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.Nt, expr));
			return cframe;
		}
		/// <summary>
		/// Same ObjectMarker no-argument test as SolveNilaryForm, used by the third branch of
		/// SolveQuery.
		/// </summary>
		public Flowable SolveListFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectMarker)) != null) return FinishListArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable FinishListArgs(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp == Compound.nil) return cframe;
			else return KStream.theEmptyStream;
		}
		public Flowable SolveLeftFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantMarker)) != null) return FinishLeftArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable FinishLeftArgs(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp == Compound.nil) return cframe;
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// No-argument VoidMarker test for the first branch of SolveQuery; like the others, it
		/// returns cframe unchanged on success.
		/// </summary>
		public Flowable SolveRightFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidMarker)) != null) return FinishRightArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable FinishRightArgs(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp == Compound.nil) return cframe;
			else return KStream.theEmptyStream;
		}
	}
}
