/*
 * Implements four pattern-matching rules, selected by the closure id given to the constructor,
 * that each test a single argument term and then evaluate a body in the closure's environment
 * extended with the bindings found. apply matches args into a stream of frames. When exp is
 * CallXOperator every frame is flat-mapped through a GenericInternalFunction that re-enters call
 * with a numeric label; otherwise only the first frame is adjoined and the body runs at once.
 * Guards and deferred alternatives also come back through call labels, and the branch in closure 3
 * comes back through ifmethod labels 1321 and 1322, so every label number must stay in step with
 * its dispatcher case. Matched values pass between steps only through the frame variables X and Id
 * and the environment variable TypeKeyword.
 */
using System;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
	/// <summary>
	/// Each instance runs one of four rules chosen by closureid. The methods below are grouped by
	/// rule: closure 3 runs from ExpandSingleArgument through FinishFrameMatch, closure 2 from
	/// MatchSingleClause through RunFailureRule, closure 1 from MatchNotClause through
	/// RunNotFailRule, and closure 0 from MatchEvalCall through RunEmptyRule.
	/// </summary>
	[Serializable]
	public class RuleClosure4 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Dispatcher for the two branch labels handed to the ifinternalfunction in
		/// ResolveAndCollect. Label 1322 defines and resolves TypeKeyword, and label 1321 calls the
		/// procedure bound to UnresolvedToken with an empty argument list. Any other label returns
		/// null, so a new label must be added both here and where the ifinternalfunction is built.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __todo__ = null;
			switch(label)
			{
				case 1321:
					__todo__ = env.lookupVariable(TranslatorSymbols.UnresolvedToken).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
					break;
				case 1322:
					__todo__ = DefineSolutions(env, globals);
					break;
			}

			return __todo__;
		}

		/// <summary>
		/// First matching step of closure 3. args must be a one-element list: (t) passes, while ()
		/// and (t u) give the empty stream, which apply reads as no match. Matching starts from the
		/// empty frame PairFrame.nil, so the frame holds only what this rule binds.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return MatchArgumentThenBind(exp.car, cframe, env, globals);
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Checks the term's shape first, then flat-maps label 7 of call over every frame produced,
		/// which adds the Id binding. exp, env and globals are packed in the order call reads them
		/// back, as state[0], state[1] and state[2].
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArgumentThenBind(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult = null ;
			matchresult = CheckFunctorExpression(exp, cframe, env, globals);
			return matchresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 7, new object[] {exp, env, globals}));
		}

		/// <summary>
		/// Continuation for label 7. It binds Id to the whole matched term on top of the frame that
		/// already holds X, so a matching term with the single argument v yields a frame with X = v
		/// and Id = the term itself.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Id, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp));
			return cframe;
		}

		/// <summary>
		/// Succeeds only when WfeHelper accepts exp against IdToken. The returned value is cast to
		/// a compound, and its cdr is passed on as the argument list. A null return means the shape
		/// did not match and yields the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TranslatorSymbols.IdToken)) != null)
				return BindSingleArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Requires exactly one argument and binds it to X; zero, two or more arguments give the
		/// empty stream. addBinding's result is reassigned to cframe, so the extended frame is what
		/// is returned as the one-frame match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp.car));
			return cframe;
			}
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 3, run with an environment that already binds X and Id. It builds a
		/// two-element list: first, the_sexecuting of ContextClassification and the Id value;
		/// second, ConstantName. It calls IsEqual on that list and routes the outcome through an
		/// ifinternalfunction whose labels 1322 and 1321 re-enter ifmethod with this same env and
		/// globals.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveAndCollect(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.IsEqual).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TranslatorSymbols.ContextClassification, env.lookupVariable(TranslatorSymbols.Id)).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TranslatorSymbols.ConstantName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1322, 1321, this, env, globals));
		}

		/// <summary>
		/// Label 1322 of ifmethod. It defines TypeKeyword in env as the result of applying
		/// ResolveType to the one-element list (Id), casts the value returned by defineVariable to
		/// Sexp and forces all its solutions before resolving. The define must come first, because
		/// ResolveFirstSolution reads TypeKeyword back by lookup.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSolutions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(TranslatorSymbols.TypeKeyword, env.lookupVariable(TranslatorSymbols.ResolveType).apply(env.lookupVariable(TranslatorSymbols.Id).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
			return ResolveFirstSolution(env, globals);
		}

		/// <summary>
		/// Looks only at the first solution of TypeKeyword. If that head passes either the
		/// StringToken or the IntegerMarker check with no arguments, the whole TypeKeyword value is
		/// returned, not just its head. Otherwise the UnresolvedToken procedure is called with no
		/// arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveFirstSolution(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(TranslatorSymbols.TypeKeyword).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult = null; 
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Both alternatives return the starting PairFrame.nil unchanged, so on success the
			// adjoined frame adds no variables and the lookup below still finds the TypeKeyword
			// defined in DefineSolutions.
			if((matchresult = MatchWithInterleave(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
			env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult.getHead());
			return env.lookupVariable(TranslatorSymbols.TypeKeyword);
			}
		
			// No alternative matched, so the head of PairFrame.nil is adjoined in the same way
			// before falling back to UnresolvedToken.
			matchresult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult.getHead());
			return env.lookupVariable(TranslatorSymbols.UnresolvedToken).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}

		/// <summary>
		/// Two alternatives start from the same frame. The first, a StringToken term with no
		/// arguments, is tried now. The second, an IntegerMarker term with no arguments, is wrapped
		/// in a GenericPromise with label 6, so it is built only when interleave asks for it. A
		/// term with any argument fails both, because FinishMatch and FinishFrameMatch accept only
		/// an empty rest.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWithInterleave(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Copy of the starting frame handed to the deferred alternative, so both branches
			// begin from the same bindings.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_tmp_1 = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult = null ;
			matchresult = MatchFunctorArguments(exp, cframe, env, globals);
			return matchresult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 6, new object[] {exp, cframe_tmp_1, env, globals}));
		}

		/// <summary>
		/// Target of label 6: the deferred second alternative of MatchWithInterleave.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchFunctor(exp, cframe, env, globals);
		}

		/// <summary>
		/// Accepts exp only when WfeHelper recognises it against IntegerMarker, then checks that no
		/// arguments follow.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TranslatorSymbols.IntegerMarker)) != null)
				return FinishMatch(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only an empty argument list and returns the incoming frame unchanged as a
		/// one-frame match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// First alternative of MatchWithInterleave: a StringToken functor check, followed by the
		/// empty-argument check in FinishFrameMatch.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArguments(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TranslatorSymbols.StringToken)) != null)
				return FinishFrameMatch(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Same rule as FinishMatch: succeeds with cframe untouched only when no arguments remain.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishFrameMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// First matching step of closure 2. The single element of args goes to MatchClauseBody
		/// with an empty frame, and any other length is no match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return MatchClauseBody(exp.car, cframe, env, globals);
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Checks the IdToken shape, then flat-maps label 4 over each frame. Label 4 adds Id and
		/// applies the guard in CheckMatchResult. The state order exp, env, globals must match what
		/// label 4 reads.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClauseBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult = null ;
			matchresult = MatchPredicateCall(exp, cframe, env, globals);
			return matchresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, new object[] {exp, env, globals}));
		}

		/// <summary>
		/// Target of label 4. It adds Id to the frame, then keeps the frame only if the guard
		/// holds.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAndCheckRest(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return CheckMatchResult(AddMatchBinding(exp, cframe, env, globals), env, globals);
		}

		/// <summary>
		/// Guard filter for closure 2. The frame is adjoined to env and the guard is evaluated
		/// there. An empty guard result drops the frame. A single result keeps the frame unless it
		/// is Globals.FALSE. A longer stream is flat-mapped with label 3, which returns the frame
		/// for each non-FALSE element and the empty stream for each FALSE one.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckMatchResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// A failed match passes through as the empty stream before any guard runs.
			if(matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			result = RunRuleBody(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult), globals);
			// A single TRUE-like result returns matchresult itself, so callers keep receiving
			// frames rather than truth values.
			if (result == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if (result.isSingletonStream())
			{
				if (result != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
				result = matchresult;
				else
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			else
			result = result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new object[] {matchresult})); 
			return result;
		}

		/// <summary>
		/// Guard of closure 2, delegated to TestRuleHead.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunRuleBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return TestRuleHead(env, globals);
		}

		/// <summary>
		/// Binds Id to the whole matched term, alongside the X binding made in MatchEqualpBinding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddMatchBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Id, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp));
			return cframe;
		}

		/// <summary>
		/// Applies ResolveType to the list (Id) and keeps only the first solution. It returns
		/// Globals.TRUE when that solution passes the StringToken check with no arguments, and
		/// Globals.FALSE otherwise; CheckMatchResult compares the result against Globals.FALSE.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestRuleHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(TranslatorSymbols.ResolveType).apply(env.lookupVariable(TranslatorSymbols.Id).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult = null; 
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((matchresult = MatchRuleTerm(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
		
			matchresult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}

		/// <summary>
		/// StringToken functor check on the resolved head, followed by the empty-argument check in
		/// FinishRuleTerm.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRuleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TranslatorSymbols.StringToken)) != null)
				return FinishRuleTerm(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishRuleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return cframe;
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// IdToken functor check on closure 2's term; the argument list goes on to
		/// MatchEqualpBinding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPredicateCall(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TranslatorSymbols.IdToken)) != null)
				return MatchEqualpBinding(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Requires exactly two arguments. The first is bound to X, and the second must be equalp
		/// to Globals.FALSE. For example, (v FALSE) yields a frame with X = v, while (v) or (v w),
		/// where w is not equalp to FALSE, yield the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEqualpBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp.Length() == 2)
			{
			// X is bound before the second argument is checked; when that check fails, the
			// extended frame is discarded along with the empty result.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp.car));
			exp = exp.cdr;
			if (!exp.car.equalp(Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
			exp = exp.cdr;
			return cframe;
			}
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 2: looks up StringToken in the extended env and calls it with an empty
		/// argument list. RunNotFailRule and RunEmptyRule make the same call for closures 1 and 0.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunFailureRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.StringToken).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}

		/// <summary>
		/// First matching step of closure 1: args must hold exactly one element, which is matched
		/// from the empty frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNotClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return MatchNotExpression(exp.car, cframe, env, globals);
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts the term only against CharValueToken. This rule has no guard, so a frame from
		/// BindNotOperand is a complete match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNotExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) TranslatorSymbols.CharValueToken)) != null)
				return BindNotOperand(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
			
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Exactly one argument, bound to X. A CharValueToken term with argument c gives X = c,
		/// while the same term with two arguments gives no match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindNotOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp.car));
			return cframe;
			}
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunNotFailRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.StringToken).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}

		/// <summary>
		/// First matching step of closure 0. The single element of args is bound to X without any
		/// shape check, and the frame is then filtered by the IsString guard.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEvalCall(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return ResolveEvalResult(BindEvalOperand(exp.car, cframe, env, globals), env, globals);
		
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Same filter as CheckMatchResult, applied to closure 0's guard, with label 0 in place of
		/// label 3 for results of more than one element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveEvalResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if(matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			// Evaluated in env extended with the frame, so the guard can look up X.
			result = ApplyEvalRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult), globals);
			if (result == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if (result.isSingletonStream())
			{
				if (result != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
				result = matchresult;
				else
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			else
			result = result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] {matchresult})); 
			return result;
		}

		/// <summary>
		/// Guard of closure 0: applies IsString to the one-element list (X).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyEvalRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.IsString).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindEvalOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.X, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) exp));
			return cframe;
		}

		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunEmptyRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(TranslatorSymbols.StringToken).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		}

		/// <summary>
		/// Continuation dispatcher for the GenericInternalFunction and GenericPromise labels
		/// created in this class. state holds the values captured when the continuation was built,
		/// and arg is the stream element being processed. Any label not listed leaves the result
		/// null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __todo__ = null;
			switch(label)
			{
				// Label 0, the guard element for closure 0. It returns the captured frame state[0]
				// when arg is not FALSE, and the empty stream otherwise.
				case 0:
					if (arg != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
					__todo__ = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) state[0];
					else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				// Labels 1, 2, 5 and 8 run the bodies of closures 0, 1, 2 and 3 over each frame
				// when apply is called with CallXOperator. state[0] is the globals captured in
				// apply.
				case 1:
					// The frame is adjoined to the closure's own env field. The result goes into
					// the static InternalFunction.addjoinresult, which every such label overwrites
					// and reads back at once.
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()); 
					__todo__ = RunEmptyRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
					break;
				case 2:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()); 
					__todo__ = RunNotFailRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
					break;
				// Label 3, the guard element for closure 2, with the same rule as label 0.
				case 3:
					if (arg != Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
					__todo__ = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) state[0];
					else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				// Label 4: arg is the frame from MatchPredicateCall, and state is exp, env,
				// globals as packed by MatchClauseBody.
				case 4:
					__todo__ = MatchAndCheckRest((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1], (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
					break;
				case 5:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()); 
					__todo__ = RunFailureRule(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
					break;
				// Label 6: the deferred IntegerMarker alternative. Its starting frame comes from
				// state[1], not from arg.
				case 6:
					__todo__ = ProcessExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2], (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]);
					break;
				// Label 7: arg is the frame from CheckFunctorExpression, which BindExpression
				// extends with Id.
				case 7:
					__todo__ = BindExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1], (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
					break;
				case 8:
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()); 
					__todo__ = ResolveAndCollect(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
					break;
			}

			return __todo__;
		}

		/// <summary>
		/// cid selects which of the four rules apply runs. env goes to the base class and is the
		/// environment that every body and continuation extends.
		/// </summary>
		public RuleClosure4(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Runs the rule selected by closureid on args. When exp equals CallXOperator, every frame
		/// is processed through a flat-map label and the results concatenated. With any other exp,
		/// only the first frame is adjoined and its body is run directly. For example, closure 3
		/// with CallXOperator uses label 8, which adjoins each frame and runs ResolveAndCollect.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable __todo__ = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult = null ;
			switch(closureid)
			{
				// Closure 3: an IdToken term with one argument; the body is ResolveAndCollect.
				case 3:
					matchresult = ExpandSingleArgument(args, env, globals);
					if (matchresult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if (exp != TranslatorSymbols.CallXOperator)
					__todo__ = ResolveAndCollect(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult.getHead()), globals);
					else
					__todo__ = matchresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 8, new object[] {globals}));
					break;
				// Closure 2: an IdToken term with two arguments, the second FALSE, guarded by
				// TestRuleHead; the body is RunFailureRule.
				case 2:
					matchresult = MatchSingleClause(args, env, globals);
					if (matchresult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if (exp != TranslatorSymbols.CallXOperator)
					__todo__ = RunFailureRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult.getHead()), globals);
					else
					__todo__ = matchresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[] {globals}));
					break;
				// Closure 1: a CharValueToken term with one argument and no guard; the body is
				// RunNotFailRule.
				case 1:
					matchresult = MatchNotClause(args, env, globals);
					if (matchresult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if (exp != TranslatorSymbols.CallXOperator)
					__todo__ = RunNotFailRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult.getHead()), globals);
					else
					__todo__ = matchresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] {globals}));
					break;
				// Closure 0: any single term, guarded by IsString; the body is RunEmptyRule.
				case 0:
					matchresult = MatchEvalCall(args, env, globals);
					if (matchresult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if (exp != TranslatorSymbols.CallXOperator)
					__todo__ = RunEmptyRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult.getHead()), globals);
					else
					__todo__ = matchresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] {globals}));
					break;
			}

			// No match: a CallXOperator caller gets the empty stream, a symbol exp is returned
			// unchanged, and any other exp raises OutOfTheLanguageException carrying exp.
			if (matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			if (exp == TranslatorSymbols.CallXOperator)
			__todo__ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
			__todo__ = exp;
			else
			throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return __todo__;
		}

		/// <summary>
		/// Set only by the constructor; the values 0 to 3 select a rule in apply.
		/// </summary>
		private int closureid = 0;
	}
}
