/*
 * Compiles one rule into a closure whose entry point is picked by closureid in apply, and whose
 * conditional branches are numbered cases in ifmethod that ifinternalfunction continuations jump
 * back into. For closure id 2, BuildFrame and MatchSegment match the argument list: they bind Tl
 * to the first argument and WithoutMapOpt to a segment over the rest, and each resulting frame is
 * adjoined to the environment before SolveGoal runs. SolveGoal may rewrite Name, then hands off
 * through a fresh closure with id 3 to InitializeRules, which can continue into ApplyRuleSet and
 * then ResolveRule. All of these share the environment variables Name, Temp and S0. ResolveRule
 * dispatches on the leading character of a string name to a rewrite branch, and falls back to
 * BuildResultForm for anything the string matchers reject.
 */
namespace Zenletia.PHPCA.Closures6
{
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using mfj = Zenletia.Kablok.Runtime.matcher.MUtils;
using WfeHelper = Zenletia.Kablok.Runtime.matcher.WfeHelper;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

		/// <summary>
		/// Instances differ only by closureid: 0 builds the list query, 1 the collected query, 2
		/// matches arguments and solves the goal, 3 runs the rule body after SolveGoal, and 4 runs
		/// the MethodName test.
		/// </summary>
		[Serializable]
	public class RuleClosure7 : ClosureAtom
	{
		/// <summary>
		/// Runs the branch named by a label that an ifinternalfunction continuation passes back.
		/// Labels 457 to 476 form ten pairs, one pair per test, and a label with no case leaves
		/// result null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch(label)
			{
				// 475 and 476 are the two outcomes of the MethodName test in MatchDefaultClause:
				// TSelf as it stands, or AmpersandFunction applied to Name.
				case 475 :
					result = env.lookupVariable(WellKnownSymbols.TSelf);
					break;
				case 476 :
					result = env.lookupVariable(WellKnownSymbols.AmpersandFunction).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil), null, globals);
					break;
				// 473 and 474 follow the IsNull(Temp) test in InitializeRules: either return Temp
				// unchanged or continue into ApplyRuleSet.
				case 473 :
					result = env.lookupVariable(WellKnownSymbols.Temp);
					break;
				case 474 :
					result = ApplyRuleSet(env, globals);
					break;
				// 471 and 472 are the same choice one level deeper, after ApplyRuleSet recomputes
				// Temp: return it, or go on to ResolveRule.
				case 471 :
					result = env.lookupVariable(WellKnownSymbols.Temp);
					break;
				case 472 :
					result = ResolveRule(env, globals);
					break;
				// 469 and 470 choose the expression ResolveRule matches on, depending on whether
				// NewName is an empty segment: the first element of NewName via SegmentFirst, or
				// Name itself.
				case 469 :
					result = env.lookupVariable(WellKnownSymbols.SegmentFirst).apply(env.lookupVariable(WellKnownSymbols.NewName).crossCons(Compound.nil), null, globals);
					break;
				case 470 :
					result = env.lookupVariable(WellKnownSymbols.Name);
					break;
				// 467 and 468 give ApplyRuleSet's new Temp from the IsEmptySegment(WithoutMapOpt)
				// test: nil, or MtMap applied to Self.
				case 467 :
					result = Compound.nil;
					break;
				case 468 :
					result = env.lookupVariable(WellKnownSymbols.MtMap).apply(env.lookupVariable(WellKnownSymbols.Self).crossCons(Compound.nil), null, globals);
					break;
				// 465 and 466 are the second test of InitializeRules, so Temp ends up either nil
				// or the result of calling PercentObject with no arguments.
				case 465 :
					result = Compound.nil;
					break;
				case 466 :
					result = env.lookupVariable(WellKnownSymbols.PercentObject).apply(Compound.nil, null, globals);
					break;
				// 463 and 464 are the outcomes of the TypeName test: FALSE, or a comparison of
				// Name with DummyObjectClass; either value then feeds the 465/466 test.
				case 463 :
					result = Globals.FALSE;
					break;
				case 464 :
					result = env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(((Sexp)SexpLiterals.DummyObjectClass).crossCons(Compound.nil)), null, globals);
					break;
				// 461 and 462 follow the ConstantName test in SolveGoal. 462 is the only case that
				// writes to the environment: it replaces Name with SecureUpcase(Name), so every
				// later step reads the new value.
				case 461 :
					result = Globals.TRUE;
					break;
				case 462 :
					result = env.setVariable(WellKnownSymbols.Name, env.lookupVariable(WellKnownSymbols.SecureUpcase).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil), null, globals));
					break;
				// 457 to 460 serve BuildListQuery. 460 wraps the upcased Name, while 459 runs a
				// second test against ConstructorName whose outcomes are 458, Segment(Name, Name),
				// and 457, Segment(Name).
				case 459 :
					result = env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.ConstructorName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(458, 457, this, env, globals));
					break;
				case 460 :
					result = env.lookupVariable(WellKnownSymbols.Segment).apply(env.lookupVariable(WellKnownSymbols.SecureUpcase).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
					break;
				case 457 :
					result = env.lookupVariable(WellKnownSymbols.Segment).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil), null, globals);
					break;
				case 458 :
					result = env.lookupVariable(WellKnownSymbols.Segment).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(env.lookupVariable(WellKnownSymbols.Name).crossCons(Compound.nil)), null, globals);
					break;
			}
			return result;
		}

		/// <summary>
		/// Compares ContextClassification with the MethodName symbol itself, which is cast rather
		/// than looked up as in the other tests, and continues into case 475 or 476.
		/// </summary>
		public Flowable MatchDefaultClause(Environment env, Globals globals)

		{ return env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(((Sexp)WellKnownSymbols.MethodName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(476, 475, this, env, globals));  }

		/// <summary>
		/// Matches the argument list for closure id 2. An empty list yields the empty stream, which
		/// apply treats as a failed call. For example, (t) binds Tl to t and leaves nothing for
		/// MatchSegment, so WithoutMapOpt becomes an empty segment.
		/// </summary>
		public Flowable BuildFrame(Compound exp, Environment env, Globals globals)

		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(WellKnownSymbols.Tl, exp.car));
				exp = exp.cdr;
			}
			else return KStream.theEmptyStream;
			return MatchSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Grows one segment over the remaining arguments, each of which must pass MatchItem. The
		/// segment atom is bound into cframe before the loop and then widened in place through
		/// setEnd, so the returned frame sees its final extent.
		/// </summary>
		public Flowable MatchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			Frame firstSuccessfulFrame = cframe;
			// The segment runs from iseg up to exp. On first entry both are the same list, so it
			// starts empty; on re-entry from call label 0, exp has already moved past the items
			// matched so far.
			SegmentAtom seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.WithoutMapOpt, seg));
			// After each matched item the body moves exp on and setEnd extends the segment to it:
			// with items a and b, the segment spans a after one pass and a b after two.
			for (; exp != Compound.nil;seg.setEnd(exp))
				if ((result = MatchItem(exp.car,firstSuccessfulFrame,env,globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// A single solution is followed inline. With several solutions, each one is
					// resumed through call label 0 at the advanced position, so every branch
					// rebuilds its own segment.
					if (result.isSingletonStream())
						firstSuccessfulFrame = (Frame)result.getHead();
					else
					return result.flatmap(new GenericInternalFunction(this,0,new object[] { exp, iseg, env, globals }));
				}
				else  	return MatchEnd(exp,cframe,env,globals);
			// Reached only when exp is nil, so this returns cframe holding Tl and the segment. A
			// failing item instead takes the MatchEnd call above with exp still non-nil, which
			// gives the empty stream.
			return MatchEnd(exp,cframe,env,globals);
		}

		/// <summary>
		/// Every element of the segment is checked against the single pattern in MatchPattern.
		/// </summary>
		public Flowable MatchItem(Sexp exp, Frame cframe, Environment env, Globals globals)

		{ return MatchPattern(exp,cframe,env,globals); }

		/// <summary>
		/// Succeeds only when no arguments remain after the segment.
		/// </summary>
		public Flowable MatchEnd(Compound exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp == Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// An element matches only if wfeFunctorCheckExpression returns non-null for the
		/// WithoutMapShift functor and, as MatchRest checks, the returned Compound has nothing
		/// after its head. No bindings are added.
		/// </summary>
		public Flowable MatchPattern(Sexp exp, Frame cframe, Environment env, Globals globals)

		{
			if ( (exp = WfeHelper.wfeFunctorCheckExpression(exp, WellKnownSymbols.WithoutMapShift)) != null )
				return MatchRest(((Compound) exp).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}

		public Flowable MatchRest(Compound exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp == Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Runs after argument matching. The ConstantName test (cases 461/462) is forced to
		/// completion only for its effect on Name; then a new closure with id 3 is applied to no
		/// arguments, so the body continues in InitializeRules.
		/// </summary>
		public Flowable SolveGoal(Environment env, Globals globals)

		{
			env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.ConstantName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(462, 461, this, env, globals)).forceAllSolutions();

// The new closure captures env, which by now holds Tl, WithoutMapOpt and any rewritten Name.
return (new RuleClosure7(3, env, globals)).apply(Compound.nil, null, globals);
		}

		/// <summary>
		/// Defines Temp from two chained tests, TypeName and then DummyObjectClass, leaving it nil
		/// (case 465) or the PercentObject() result (case 466), then branches on IsNull(Temp) into
		/// case 473 or 474.
		/// </summary>
		public Flowable InitializeRules(Environment env, Globals globals)

		{
			((Sexp)env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.TypeName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(464, 463, this, env, globals)).flatmap(new ifinternalfunction(466, 465, this, env, globals)))).forceAllSolutions();

// The defineVariable above has to be forced first, because this lookup of Temp reads the value it
// created.
return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(474, 473, this, env, globals));
		}

		/// <summary>
		/// Uses setVariable rather than defineVariable because Temp already exists from
		/// InitializeRules. The new Temp is nil or MtMap(Self), depending on whether the
		/// WithoutMapOpt segment bound by MatchSegment is empty.
		/// </summary>
		public Flowable ApplyRuleSet(Environment env, Globals globals)

		{
			env.setVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.IsEmptySegment).apply(env.lookupVariable(WellKnownSymbols.WithoutMapOpt).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(468, 467, this, env, globals))).forceAllSolutions();

// Same IsNull pattern as InitializeRules, now choosing between returning Temp and running
// ResolveRule.
return env.lookupVariable(WellKnownSymbols.IsNull).apply(env.lookupVariable(WellKnownSymbols.Temp).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(472, 471, this, env, globals));
		}

		/// <summary>
		/// Chooses an expression from NewName or Name (cases 469/470), then tries each matcher
		/// against a fresh empty frame. The first one that succeeds has its frame adjoined to env,
		/// so the next step can look up S0 or Name.
		/// </summary>
		public Flowable ResolveRule(Environment env, Globals globals)

		{
			Sexp expr = env.lookupVariable(WellKnownSymbols.IsEmptySegment).apply(env.lookupVariable(WellKnownSymbols.NewName).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(470, 469, this, env, globals)).getHead();
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			// The string matchers check a different leading character in turn: DollarSign,
			// OpenParen, OpenBrace, then Hash. A string starting with none of them, an empty
			// string, or a non-string reaches AddBindingFrame.
			if ((result = MatchStringFirst(expr,cframe,env,globals)) != KStream.theEmptyStream)
				{
					env = (Environment) env.adjoin((Frame)result.getHead());
					return RewriteFirst(env,globals);
				}
			else
				if ((result = MatchStringSecond(expr,cframe,env,globals)) != KStream.theEmptyStream)
				{
					env = (Environment) env.adjoin((Frame)result.getHead());
					return RewriteSecond(env,globals);
				}
			else
				if ((result = MatchStringAlternative(expr,cframe,env,globals)) != KStream.theEmptyStream)
				{
					env = (Environment) env.adjoin((Frame)result.getHead());
					return RewriteAlternative(env,globals);
				}
			else
				if ((result = MatchStringPrefix(expr,cframe,env,globals)) != KStream.theEmptyStream)
				{
					env = (Environment) env.adjoin((Frame)result.getHead());
					// The Hash branch adds no warning and removes nothing. It returns PercentId of
					// a string built from S0 alone, which is the matched text without its leading
					// Hash.
					return env.lookupVariable(WellKnownSymbols.PercentId).apply(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
				}
			else
      if ((result = AddBindingFrame(expr,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
      {
        // The frame binding Name to expr is adjoined before BuildResultForm looks Name up, so it
        // works on the chosen expression.
        env = (Environment) env.adjoin((Frame)result.getHead());
        return BuildResultForm(env,globals);
      }
			else
				return Globals.FALSE;
		}

		/// <summary>
		/// Defines NewIdName as RenameIfNeeded of Name, ContextClassification, the GetCompleteName
		/// result and NoWarning. The definition is forced before the return expression looks
		/// NewIdName up to build PercentId(IdNameCorrection(NewIdName)).
		/// </summary>
		public Flowable BuildResultForm(Environment env, Globals globals)

		{
			((Sexp)env.defineVariable(WellKnownSymbols.NewIdName, env.lookupVariable(WellKnownSymbols.RenameIfNeeded).apply(env.lookupVariable(WellKnownSymbols.Name).crossCons(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.GetCompleteName).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(WellKnownSymbols.NoWarning).crossCons(Compound.nil)))), null, globals))).forceAllSolutions();

return env.lookupVariable(WellKnownSymbols.PercentId).apply(env.lookupVariable(WellKnownSymbols.IdNameCorrection).apply(env.lookupVariable(WellKnownSymbols.NewIdName).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Accepts any expression, which makes it the catch-all after the four string matchers.
		/// </summary>
		public Flowable AddBindingFrame(Sexp expr, Frame cframe, Environment env, Globals globals)

		{
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.Name, expr));
			return cframe;
		}

		/// <summary>
		/// Succeeds only for a string atom, whose characters go to MatchStringTag as a list.
		/// </summary>
		public Flowable MatchStringPrefix(Sexp exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp is StringAtom)
				return MatchStringTag(((StringAtom) exp).toCharList(),cframe,env,globals);
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Requires a non-empty character list whose first character equalp Hash, and drops that
		/// character; an empty string fails here.
		/// </summary>
		public Flowable MatchStringTag(Compound exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp != Compound.nil && exp.car.equalp(SexpLiterals.Hash))
				exp = exp.cdr;
			else return KStream.theEmptyStream;
			return AddSegmentBinding(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds S0 to a segment from the remaining characters to the end of the list. For Hash
		/// followed by x and y, S0 spans x y.
		/// </summary>
		public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)

		{
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Handles a name that was OpenBrace followed by S0. It adds a PrintWarning through
		/// AddPreStats whose text is DollarSign, OpenBrace, S0, then calls StRemoveVar on OpenBrace
		/// plus S0, which is the text that matched.
		/// </summary>
		public Flowable RewriteAlternative(Environment env, Globals globals)

		{
			mfj.the_sexecuting(WellKnownSymbols.AddPreStats, env.lookupVariable(WellKnownSymbols.StatementsControl)).apply(env.lookupVariable(WellKnownSymbols.PrintWarning).apply(env.lookupVariable(WellKnownSymbols.LogmMemberNotSup1000).crossCons(((Sexp)SexpLiterals.VariableVariableLabel).crossCons(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.DollarSign).crossCons(((Sexp)SexpLiterals.OpenBrace).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();

 env.lookupVariable(WellKnownSymbols.StRemoveVar).apply(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.OpenBrace).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();

// Both calls above are forced and their values dropped; only this PercentId form, built from
// DollarSign, OpenBrace and S0, is returned.
return env.lookupVariable(WellKnownSymbols.PercentId).apply(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.DollarSign).crossCons(((Sexp)SexpLiterals.OpenBrace).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Same shape as MatchStringPrefix, with OpenBrace as the required first character.
		/// </summary>
		public Flowable MatchStringAlternative(Sexp exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp is StringAtom)
				return MatchAlternativeTag(((StringAtom) exp).toCharList(),cframe,env,globals);
			return KStream.theEmptyStream;
		}

		public Flowable MatchAlternativeTag(Compound exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp != Compound.nil && exp.car.equalp(SexpLiterals.OpenBrace))
				exp = exp.cdr;
			else return KStream.theEmptyStream;
			return AddAlternativeSegment(exp, exp, cframe, env, globals);
		}

		public Flowable AddAlternativeSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)

		{
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Same three steps as RewriteAlternative with OpenParen in place of OpenBrace: the warning
		/// and the result use DollarSign, OpenParen, S0, while StRemoveVar gets OpenParen plus S0.
		/// </summary>
		public Flowable RewriteSecond(Environment env, Globals globals)

		{
			mfj.the_sexecuting(WellKnownSymbols.AddPreStats, env.lookupVariable(WellKnownSymbols.StatementsControl)).apply(env.lookupVariable(WellKnownSymbols.PrintWarning).apply(env.lookupVariable(WellKnownSymbols.LogmMemberNotSup1000).crossCons(((Sexp)SexpLiterals.VariableVariableLabel).crossCons(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.DollarSign).crossCons(((Sexp)SexpLiterals.OpenParen).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();

 env.lookupVariable(WellKnownSymbols.StRemoveVar).apply(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.OpenParen).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();

return env.lookupVariable(WellKnownSymbols.PercentId).apply(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.DollarSign).crossCons(((Sexp)SexpLiterals.OpenParen).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Same shape as MatchStringPrefix, with OpenParen as the required first character.
		/// </summary>
		public Flowable MatchStringSecond(Sexp exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp is StringAtom)
				return MatchSecondTag(((StringAtom) exp).toCharList(),cframe,env,globals);
			return KStream.theEmptyStream;
		}

		public Flowable MatchSecondTag(Compound exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp != Compound.nil && exp.car.equalp(SexpLiterals.OpenParen))
				exp = exp.cdr;
			else return KStream.theEmptyStream;
			return AddSecondSegment(exp, exp, cframe, env, globals);
		}

		public Flowable AddSecondSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)

		{
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Same three steps for a name that began with DollarSign. With S0 spanning a b,
		/// StRemoveVar gets DollarSign a b, the text that matched, while the warning and the
		/// returned PercentId use DollarSign DollarSign a b.
		/// </summary>
		public Flowable RewriteFirst(Environment env, Globals globals)

		{
			mfj.the_sexecuting(WellKnownSymbols.AddPreStats, env.lookupVariable(WellKnownSymbols.StatementsControl)).apply(env.lookupVariable(WellKnownSymbols.PrintWarning).apply(env.lookupVariable(WellKnownSymbols.LogmMemberNotSup1000).crossCons(((Sexp)SexpLiterals.VariableVariableLabel).crossCons(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.DollarSign).crossCons(((Sexp)SexpLiterals.DollarSign).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil))), null, globals).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();

 env.lookupVariable(WellKnownSymbols.StRemoveVar).apply(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.DollarSign).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();

return env.lookupVariable(WellKnownSymbols.PercentId).apply(env.lookupVariable(WellKnownSymbols.StringKeyword).apply(((Sexp)SexpLiterals.DollarSign).crossCons(((Sexp)SexpLiterals.DollarSign).crossCons(env.lookupVariable(WellKnownSymbols.S0).crossAppend(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Same shape as MatchStringPrefix, with DollarSign as the required first character; it is
		/// tried first in ResolveRule.
		/// </summary>
		public Flowable MatchStringFirst(Sexp exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp is StringAtom)
				return MatchFirstTag(((StringAtom) exp).toCharList(),cframe,env,globals);
			return KStream.theEmptyStream;
		}

		public Flowable MatchFirstTag(Compound exp, Frame cframe, Environment env, Globals globals)

		{
			if (exp != Compound.nil && exp.car.equalp(SexpLiterals.DollarSign))
				exp = exp.cdr;
			else return KStream.theEmptyStream;
			return AddFirstSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// S0 spans everything after the leading DollarSign, and RewriteFirst rebuilds its strings
		/// by splicing these characters back in with crossAppend.
		/// </summary>
		public Flowable AddFirstSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)

		{
			cframe = cframe.addBinding(new Binding(WellKnownSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Body of closure id 1: it calls GetHandle with no arguments and applies whatever that
		/// returns to StType.
		/// </summary>
		public Flowable BuildCollectedQuery(Environment env, Globals globals)

		{ return env.lookupVariable(WellKnownSymbols.GetHandle).apply(Compound.nil, null, globals).apply(env.lookupVariable(WellKnownSymbols.StType).crossCons(Compound.nil), null, globals); }

		/// <summary>
		/// Body of closure id 0: the ConstantName and ConstructorName tests (cases 457 to 460)
		/// produce a Segment form, and crossAppend splices its elements into the argument list of
		/// the outer Segment call.
		/// </summary>
		public Flowable BuildListQuery(Environment env, Globals globals)

		{ return env.lookupVariable(WellKnownSymbols.Segment).apply(env.lookupVariable(WellKnownSymbols.IsEqual).apply(env.lookupVariable(WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(WellKnownSymbols.ConstantName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(460, 459, this, env, globals)).crossAppend(Compound.nil), null, globals); }

        /// <summary>
        /// Resumes work that a flatmap handed off, with state holding the values captured when the
        /// continuation was built. Label 0 continues MatchSegment for one of several item matches;
        /// label 1 runs SolveGoal for one frame from BuildFrame.
        /// </summary>
        public override Flowable call(int label, Object[] state, Sexp arg)
        {
            Flowable result = null;

            switch(label)
            {
                case 0 :
                    result=MatchSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
                    break;
                case 1 :
					// The environment extended with this frame is stored in the static
					// InternalFunction.addjoinresult, then passed to SolveGoal; env here is the
					// closure's own captured environment.
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result=SolveGoal(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }

            return result;
        }
        /// <summary>
        /// Selects which body apply runs; set only by the constructor.
        /// </summary>
        int closureid=0;
        public RuleClosure7(int cid, Environment env, Globals globals) :base(env){closureid=cid;}
		/// <summary>
		/// Ids 0, 1, 3 and 4 accept only an empty argument list and run their body with env
		/// extended by the head of Globals.FAIL; id 2 matches args with BuildFrame. When exp is
		/// CallXOperator, id 2 runs SolveGoal for every matching frame through call label 1;
		/// otherwise only for the first.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable success = null;
			switch ( closureid )
			{
				case 3 :
					if ( args == Compound.nil )
					{
						success = Globals.FAIL;
						result = InitializeRules(env.adjoin((Frame) success.getHead()), globals);
					} else success = KStream.theEmptyStream;
					break;
				case 4 :
					if ( args == Compound.nil )
					{
						success = Globals.FAIL;
						result = MatchDefaultClause(env.adjoin((Frame) success.getHead()), globals);
					} else success = KStream.theEmptyStream;
					break;
				case 2 :
					success = BuildFrame(args, env, globals);
					if ( success != KStream.theEmptyStream )
						if ( exp != WellKnownSymbols.CallXOperator )
							result = SolveGoal(env.adjoin((Frame) success.getHead()), globals);
						else result = success.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
					break;
				case 1 :
					if ( args == Compound.nil )
					{
						success = Globals.FAIL;
						result = BuildCollectedQuery(env.adjoin((Frame) success.getHead()), globals);
					} else success = KStream.theEmptyStream;
					break;
				case 0 :
					if ( args == Compound.nil )
					{
						success = Globals.FAIL;
						result = BuildListQuery(env.adjoin((Frame) success.getHead()), globals);
					} else success = KStream.theEmptyStream;
					break;
			}
			// A failed match does not throw when exp is CallXOperator, which gives the empty
			// stream, or when exp is a symbol, which is returned as is; any other exp raises
			// OutOfTheLanguageException. For example, id 3 given one argument takes this path.
			if ( success == KStream.theEmptyStream )
				if ( exp == WellKnownSymbols.CallXOperator )
					result = KStream.theEmptyStream;
				else if ( exp is SymbolAtom )
					result = exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
