/*
 * Implements a rule closure whose apply method runs one of three bodies, chosen by the id given to
 * its constructor. Id 0 takes four arguments and tests an operator head. Id 1 takes one
 * scope-typed argument, derives operand types and records them. Id 2 takes one argument and runs a
 * pattern match against a statement. Each body first binds its arguments into a frame and then
 * evaluates in the closure environment extended by that frame. Conditional steps are chained with
 * flatmap and ifinternalfunction objects whose label pairs name cases of ifmethod, so evaluation
 * comes back into this object by label.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
	/// <summary>
	/// The helper methods below read their inputs through env.lookupVariable, so each one works
	/// only after apply has adjoined the frame that binds those names.
	/// </summary>
	[System.Serializable]
	public class RuleClosure13 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Runs the branch named by label and returns its value. The labels arrive in pairs that
		/// EvaluateMatchedRule, EvaluateCheckedRule and case 702 hand to ifinternalfunction,
		/// together with this closure and the current env. A label with no case leaves returned
		/// null, so a new label must be added both here and at the call that passes it.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable returned = null;
			switch (label)
			{
				// Builds a list of two arguments: LeftSide and RightSide, each passed to ForceType
				// together with the DollarBoolean type. That list is handed to the PercentOr
				// procedure. Argument lists throughout are built with crossCons onto Compound.nil,
				// so a call f(a, b) appears as a.crossCons(b.crossCons(nil)).
				case 701:
				{
					returned = env.lookupVariable(KnownSymbols.PercentOr).apply(
						env.lookupVariable(KnownSymbols.ForceType).apply(
							env.lookupVariable(KnownSymbols.DollarBoolean).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(
								env.lookupVariable(KnownSymbols.LeftSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(
						env.lookupVariable(KnownSymbols.ForceType).apply(
							env.lookupVariable(KnownSymbols.DollarBoolean).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(
								env.lookupVariable(KnownSymbols.RightSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(
							(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
					break;
				}
				// Matches LeftSide with MatchesTailPattern and chains the result to the 698/697
				// pair, which build the two try forms below.
				case 702:
				{
					returned = MatchesTailPattern(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(698, 697, this, env, globals));
					break;
				}
				// Constant branch paired with 700 in EvaluateMatchedRule.
				case 699:
				{
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
				case 700:
				{
					// Compares the value of Self with CurrentStatement through the EqualQuestion
					// procedure; paired with 699.
					returned = (env.lookupVariable(KnownSymbols.EqualQuestion).apply((env.lookupVariable(KnownSymbols.Self).crossCons((env.lookupVariable(KnownSymbols.CurrentStatement).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals));
					break;
				}
				// Builds a PercentIf call with two arguments. The first is PercentNot of the Arrow
				// applied to LeftSide after RemoveError. The second is a PercentTry around the
				// RightSide block, whose catch handler binds a variable and has an empty
				// PercentSeq body.
				case 697:
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifProcedure = env.lookupVariable(KnownSymbols.PercentIf);
					// Here LeftSide only goes through RemoveError and Arrow, not through
					// DollarBlock, unlike the right side below.
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable notLeftSide = env.lookupVariable(KnownSymbols.PercentNot).apply(
						env.lookupVariable(KnownSymbols.Arrow).apply(
							env.lookupVariable(KnownSymbols.RemoveError).apply(
								env.lookupVariable(KnownSymbols.LeftSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
								(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
							(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable tryProcedure = env.lookupVariable(KnownSymbols.PercentTry);
					// RightSide goes through RemoveError, then DollarBlock, then Arrow; the
					// innermost call is evaluated first.
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable rightBlock = env.lookupVariable(KnownSymbols.Arrow).apply(
						env.lookupVariable(KnownSymbols.DollarBlock).apply(
							env.lookupVariable(KnownSymbols.RemoveError).apply(
								env.lookupVariable(KnownSymbols.RightSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
								(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
							(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable catchProcedure = env.lookupVariable(KnownSymbols.PercentCatch);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable variableProcedure = env.lookupVariable(KnownSymbols.PercentVariable);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable varProcedure = env.lookupVariable(KnownSymbols.PercentVar);
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound emptyArgs;
					// ReservedCompoundC is built once, as a one-element list holding EmptyString,
					// and kept on OperatorTokens. Later runs of this case and of case 698 reuse
					// that same Compound instead of making a new one.
					if (OperatorTokens.ReservedCompoundC != null)
					{
						emptyArgs = OperatorTokens.ReservedCompoundC;
					}
					else
					{
						emptyArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(OperatorTokens.EmptyString, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
						OperatorTokens.ReservedCompoundC = emptyArgs;
					}
					// The result of PercentVar on that one-element list becomes the first element
					// of the PercentVariable argument list built below.
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable varResult = varProcedure.apply
					(emptyArgs, null, globals);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable dotProcedure = env.lookupVariable(KnownSymbols.PercentDot);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable idProcedure = env.lookupVariable(KnownSymbols.PercentId);
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound systemArgs;
					// Same lazy caching as above, here for a one-element list holding SystemName
					// that is passed to PercentId.
					if (OperatorTokens.ReservedCompoundB != null)
					{
						systemArgs = OperatorTokens.ReservedCompoundB;
					}
					else
					{
						systemArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(OperatorTokens.SystemName, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
						OperatorTokens.ReservedCompoundB = systemArgs;
					}
					// Nesting from the inside out: PercentDot gets (PercentId result,
					// ExceptionName); PercentVariable gets (varResult, that dot); PercentCatch
					// gets (that variable, PercentSeq with no arguments); PercentTry gets
					// (rightBlock, that catch); PercentIf gets (notLeftSide, that try).
					returned = ifProcedure.apply(
						notLeftSide.crossCons(
							tryProcedure.apply(
								rightBlock.crossCons(
									catchProcedure.apply(
										variableProcedure.apply(
											varResult.crossCons(
												dotProcedure.apply(
													idProcedure.apply(systemArgs, null, globals).crossCons(
														((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.ExceptionName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
													null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
											null, globals).crossCons(
											env.lookupVariable(KnownSymbols.PercentSeq).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(
												(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
										null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
								null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
						null, globals);
					break;
				}
				// Uses the same parts as case 697 but has no PercentIf guard. PercentTry runs the
				// LeftSide block. Its catch handler binds the same exception variable and then
				// runs the RightSide block where case 697 has an empty PercentSeq.
				case 698:
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable tryProcedure = env.lookupVariable(KnownSymbols.PercentTry);
					// Unlike case 697, LeftSide is also wrapped in DollarBlock here, because it
					// becomes the body of the try.
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable leftBlock = env.lookupVariable(KnownSymbols.Arrow).apply(
						env.lookupVariable(KnownSymbols.DollarBlock).apply(
							env.lookupVariable(KnownSymbols.RemoveError).apply(
								env.lookupVariable(KnownSymbols.LeftSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
								(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
							(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable catchProcedure = env.lookupVariable(KnownSymbols.PercentCatch);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable variableProcedure = env.lookupVariable(KnownSymbols.PercentVariable);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable varProcedure = env.lookupVariable(KnownSymbols.PercentVar);
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound emptyArgs;
					// Shares the cached ReservedCompoundC and ReservedCompoundB lists with case
					// 697; whichever case runs first creates them.
					if (OperatorTokens.ReservedCompoundC != null)
					{
						emptyArgs = OperatorTokens.ReservedCompoundC;
					}
					else
					{
						emptyArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(OperatorTokens.EmptyString, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
						OperatorTokens.ReservedCompoundC = emptyArgs;
					}
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable varResult = varProcedure.apply
					(emptyArgs, null, globals);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable dotProcedure = env.lookupVariable(KnownSymbols.PercentDot);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable idProcedure = env.lookupVariable(KnownSymbols.PercentId);
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound systemArgs;
					if (OperatorTokens.ReservedCompoundB != null)
					{
						systemArgs = OperatorTokens.ReservedCompoundB;
					}
					else
					{
						systemArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(OperatorTokens.SystemName, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
						OperatorTokens.ReservedCompoundB = systemArgs;
					}
					// Argument lists from the inside out: PercentDot(PercentId(system list),
					// ExceptionName); PercentVariable(varResult, dot); PercentCatch(variable,
					// RightSide block); PercentTry(LeftSide block, catch).
					returned = tryProcedure.apply(
						leftBlock.crossCons(
							catchProcedure.apply(
								variableProcedure.apply(
									varResult.crossCons(
										dotProcedure.apply(
											idProcedure.apply(systemArgs, null, globals).crossCons(
												((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.ExceptionName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
											null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
									null, globals).crossCons(
									env.lookupVariable(KnownSymbols.Arrow).apply(
										env.lookupVariable(KnownSymbols.DollarBlock).apply(
											env.lookupVariable(KnownSymbols.RemoveError).apply(
												env.lookupVariable(KnownSymbols.RightSide).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
												(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
											(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(
										(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
								null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),
						null, globals);
					break;
				}
				// Constant branch paired with 696 in EvaluateCheckedRule.
				case 695:
				{
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				}
				case 696:
				{
					// Builds a matcher with MUtils.the_sexecuting from the Joint symbol and the
					// value of OpType. It is applied to a one-element list holding AddType; both
					// names come from the frame that BindFourArguments made.
					returned = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
					break;
				}
				case 693:
				{
					// 693 and 694 form the constant pair used right after CheckRuleHead in
					// EvaluateCheckedRule.
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				}
				case 694:
				{
					returned = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
			}
			// Null when label matches no case.
			return returned;
		}
	    
		/// <summary>
		/// Argument binder for closure id 2. It accepts exactly one argument and binds it to Tl, so
		/// for args (x) the frame maps Tl to x. An empty list, or a list of two or more, gives the
		/// empty stream, which apply treats as a failed match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.
			nil;
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Tl, exp.car));
				return cframe;
			}
			else
			{
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
	    
		/// <summary>
		/// Body for closure id 2, three steps chained with flatmap. First MatchesPattern. Then the
		/// 700/699 pair: the statement comparison or FALSE. Then the 702/701 pair: the LeftSide
		/// match with its try forms, or the PercentOr of both sides.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMatchedRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			return MatchesPattern(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(700, 699, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(702, 701, this, env, globals));
		}
	    
		/// <summary>
		/// Uses the head of Self's value as a pattern, with SegmentMatcher handling DollarAt
		/// segments, starting from an empty frame. Each result is continued with a
		/// SchMatcherInternalFunction under the Sc symbol. The resulting bindings are only compared
		/// with the empty stream and then dropped, so only TRUE or FALSE reaches the caller.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchesPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp pattern = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(KnownSymbols.Self).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindings = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// A separate SegmentMatcher is built for each of the two matcher lists; both are given
			// the same env.
			if ((bindings = new Zenletia.Kablok.Runtime.matcher.MatchSchArgs().apply(new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList(new SegmentMatcher(env)), pattern, cframe, env, globals).flatmap(new
			Zenletia.Kablok.Runtime.matcher.SchMatcherInternalFunction(KnownSymbols.Sc, new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList(new SegmentMatcher(env)), pattern, env))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}
	    
		/// <summary>
		/// Same match as MatchesPattern, but on the head of LeftSide's value and with
		/// AlternateSegmentMatcher. Case 702 of ifmethod is its only caller in this class.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchesTailPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp pattern = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(KnownSymbols.LeftSide).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindings = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((bindings = new Zenletia.Kablok.Runtime.matcher.MatchSchArgs().apply(new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList(new AlternateSegmentMatcher(env)), pattern, cframe, env, globals).flatmap(new
			Zenletia.Kablok.Runtime.matcher.SchMatcherInternalFunction(KnownSymbols.Sc, new Zenletia.Kablok.Runtime.matcher.SchMatcherFuncList(new AlternateSegmentMatcher(env)), pattern, env))) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}
	    
		/// <summary>
		/// Argument binder for closure id 1. It takes one argument and binds it to Sco only when
		/// AMHelper.isType reports that it has the Scope type. A wrong count or a wrong type both
		/// give the empty stream, so apply falls back to its symbol-or-exception handling.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.
			nil;
			if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
				{
					cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, exp.car));
				}
				else
				{
					return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				return cframe;
			}
			else
			{
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
	    
		/// <summary>
		/// Body for closure id 1; its steps run in order and depend on each other. Op1Type is
		/// defined from TotypeStar applied to (LeftSide, Sco). Then TmpOp1Type is defined from
		/// ResolveDefinitionTarget, which reads Op1Type and so must come after it. Op2Type and
		/// TmpOp2Type follow the same pattern for RightSide. forceAllSolutions is called on each
		/// result before the next step.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineRuleBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op1Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(
				env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp1Type, ResolveDefinitionTarget(env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.Op2Type, env.lookupVariable(KnownSymbols.TotypeStar).apply(
				env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.TmpOp2Type, ResolveRuleTarget(env, globals))).forceAllSolutions();
			// MyType is changed with setVariable rather than defined, and gets the value of
			// ColonBoolean called with no arguments.
			env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonBoolean).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))
			.forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
			// Calls UpdateOper with (Sco, LeftSide, Op1Type, ColonBoolean()) and forces the
			// result; the next call does the same for RightSide and Op2Type.
			env.lookupVariable(KnownSymbols.UpdateOper).apply(
				env.lookupVariable(KnownSymbols.Sco).crossCons(
					env.lookupVariable(KnownSymbols.LeftSide).crossCons(
						env.lookupVariable(KnownSymbols.Op1Type).crossCons(
							env.lookupVariable(KnownSymbols.ColonBoolean).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(
								(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
			env.lookupVariable(KnownSymbols.UpdateOper).apply(
				env.lookupVariable(KnownSymbols.Sco).crossCons(
					env.lookupVariable(KnownSymbols.RightSide).crossCons(
						env.lookupVariable(KnownSymbols.Op2Type).crossCons(
							env.lookupVariable(KnownSymbols.ColonBoolean).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(
								(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).forceAllSolutions();
			// MyType is looked up again rather than reusing the earlier value, so the result is
			// whatever MyType holds after the UpdateOper calls.
			return env.lookupVariable(KnownSymbols.MyType);
		}
	    
		/// <summary>
		/// Picks the part of Op2Type's head that DefineRuleBindings stores in TmpOp2Type. If the
		/// head is a ColonArrow form with exactly two arguments, say (A B), XVariable binds to A,
		/// YVariable to B, and B is returned. Any other shape, for example three arguments, falls
		/// through to BindTailFrame, which binds ZVariable to the whole expression, so the
		/// expression itself is returned.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveRuleTarget(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(KnownSymbols.Op2Type).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((frame = MatchFunctorExpression(expr, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				// The adjoined environment is assigned only to the parameter, so the caller's env
				// reference is not replaced; it exists just to look up YVariable.
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return env.lookupVariable(KnownSymbols.YVariable);
			}
			else if ((frame = BindTailFrame(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return env.lookupVariable(KnownSymbols.ZVariable);
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}
	    
		/// <summary>
		/// Fallback binder for ResolveRuleTarget: binds ZVariable to expr without any check of its
		/// shape.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTailFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, expr));
			return cframe;
		}
	    
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			// wfeFunctorCheckExpression gives null when exp is not a ColonArrow functor form.
			// Otherwise its result is used as a Compound whose cdr is the argument list passed to
			// BindPairFrame.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
			{
				return BindPairFrame(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
	    
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			// Only a two-element argument list binds. XVariable takes the first element and
			// YVariable the second; any other length yields the empty stream.
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, exp.car));
				return cframe;
			}
			else
			{
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
	    
		/// <summary>
		/// Left-side counterpart of ResolveRuleTarget. It reads Op1Type's head and returns the
		/// second ColonArrow argument, or the whole expression when the head has another shape.
		/// DefineRuleBindings stores its result in TmpOp1Type.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveDefinitionTarget(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(KnownSymbols.Op1Type).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((frame = MatchDefinitionExpression(expr, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return env.lookupVariable(KnownSymbols.YVariable);
			}
			else if ((frame = BindFallbackFrame(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead());
				return env.lookupVariable(KnownSymbols.ZVariable);
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}
	    
		/// <summary>
		/// Fallback binder for ResolveDefinitionTarget; binds ZVariable to expr with no conditions.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFallbackFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.ZVariable, expr));
			return cframe;
		}
	    
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDefinitionExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			// Same ColonArrow check as MatchFunctorExpression, handing the argument list to
			// BindDefinitionPair.
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow)) != null)
			{
				return BindDefinitionPair(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
	    
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindDefinitionPair(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			// Same two-element binding as BindPairFrame: for arguments (A B), XVariable is A and
			// YVariable is B.
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.XVariable, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.YVariable, exp.car));
				return cframe;
			}
			else
			{
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
	    
		/// <summary>
		/// Argument binder for closure id 0. Exactly four arguments are bound, in order, to Sco,
		/// Oper, OpType and AddType. With args (s o t a) the frame maps Sco to s and AddType to a;
		/// three or five arguments give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFourArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.
			nil;
			if (exp.Length() == 4)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Sco, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Oper, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.OpType, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.AddType, exp.car));
				return cframe;
			}
			else
			{
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
		}
	    
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCheckedRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			// Body for closure id 0. The TRUE or FALSE from CheckRuleHead goes through the 694/693
			// constant pair and then through the 696/695 pair. In that last pair, 696 runs the
			// Joint matcher on AddType and 695 returns TRUE.
			return CheckRuleHead(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(694, 693, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(696, 695, this
			, env, globals));
		}
	    
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRuleHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			// Tests whether the head of Oper's value has the TLiteral type. The frame from
			// VerifyHeadType is thrown away; only whether it is the empty stream matters.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.lookupVariable(KnownSymbols.Oper).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;
			if ((frame = VerifyHeadType(expr, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			}
			else
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}
	    
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable VerifyHeadType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		
		{
			// Returns the given frame unchanged when expr passes AMHelper.isType for TLiteral, and
			// the empty stream otherwise.
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.TLiteral, expr, env, globals))
			{
				return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}
	    /// <summary>
	    /// Selects which body apply runs; it stays 0 unless the constructor sets another id.
	    /// </summary>
	    int closureid = 0;
	    /// <summary>
		/// Constructor for creating closure objects.
		/// </summary>
		public RuleClosure13(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
				base(env)	
		{
			// globals is not stored; only env is passed on to the base class.
			closureid = cid;
		}

		/// <summary>
		/// Defines the applicative behaviour for the closure.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Each case binds args with its own binder and, only when that yields a frame, runs
			// its body in env adjoined with that frame. env here is the field inherited from
			// ClosureAtom, so the body sees the closure's own environment plus the argument
			// bindings.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable returned = null;
			// frame stays null for a closureid other than 0, 1 or 2. In that case neither a body
			// nor the fallback below runs, and null is returned.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frame = null;
			switch(closureid)
			{
			    
	           
			case 2: 
				
					frame = MatchSingleElement( args, env, globals);
					if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					returned = 
				EvaluateMatchedRule(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())), globals);				
				
				break;
				
	           
			case 1: 
				
					frame = BindTypedArgument( args, env, globals);
					if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					returned = 
				DefineRuleBindings(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())), globals);				
				
				break;
				
	           
			case 0: 
				
					frame = BindFourArguments( args, env, globals);
					if (frame != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					returned = 
				EvaluateCheckedRule(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frame.getHead())), globals);				
				
				break;
				
			}
			// Reached when the arguments did not fit the binder. If exp is the CallXOperator
			// symbol itself, the call yields the empty stream. A SymbolAtom exp is returned as it
			// is, and anything else raises OutOfTheLanguageException carrying exp.
			if (frame == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
			if (exp == KnownSymbols.CallXOperator)
				returned = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
				if ( exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					returned = exp;
				else
			
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
			return (returned);
		}
		
	  

		/// <summary>
		/// Matcher that MatchesPattern places in a SchMatcherFuncList. It accepts only DollarAt
		/// functor forms and binds S0 to a SegmentAtom built from their argument list.
		/// </summary>
		[System.Serializable]
		public class SegmentMatcher : Zenletia.Kablok.Runtime.matcher.SchMatcherFunc
	    {
			/// <summary>
			/// Set by the constructor; each method below has its own env parameter, which hides
			/// this field inside that method.
			/// </summary>
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;
	      
			public SegmentMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e)
			{
				env = e;
			}
				public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals)
			
			{
				// A null result means exp is not a DollarAt form, so the match fails with the
				// empty stream.
				if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.DollarAt)) != null)
				{
					return MatchSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
				}
				else
				{
					return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			}
		    
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
			
			{
				// Passes the argument list as both exp and iseg.
				return BindSegment(exp, exp, cframe, env, globals);
			}
		    
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env
			, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			
			{
				// The SegmentAtom is built from the whole argument list and Compound.nil; for a
				// DollarAt form with arguments (a b), S0 binds to a SegmentAtom made from (a b).
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.S0, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
				.nil)));
				return cframe;
			}
	      
			/// <summary>
			/// Entry point called by the runtime matcher; passes straight through to
			/// MatchSegmentElement.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				return MatchSegmentElement(exp, cframe, env, globals);
			}
	    }
		/// <summary>
		/// Plays the same role for MatchesTailPattern that SegmentMatcher plays for MatchesPattern,
		/// and its code takes the same steps: it binds S0 to a SegmentAtom of a DollarAt form's
		/// arguments.
		/// </summary>
		[System.Serializable]
		public class AlternateSegmentMatcher : Zenletia.Kablok.Runtime.matcher.SchMatcherFunc
	    {
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;
	      
			public AlternateSegmentMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e)
			{
				env = e;
			}
				public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternateElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals)
			
			{
				// A null result means exp is not a DollarAt form, so the match fails with the
				// empty stream.
				if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.DollarAt)) != null)
				{
					return MatchAlternateTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
				}
				else
				{
					return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			}
		    
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternateTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
			
			{
				return BindAlternateSegment(exp, exp, cframe, env, globals);
			}
		    
			public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternateSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env
			, Zenletia.Kablok.Runtime.evaluator.Globals globals)
			
			{
				// Binds S0 to a SegmentAtom made from the argument list and Compound.nil, just as
				// SegmentMatcher.BindSegment does.
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.S0, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
				.nil)));
				return cframe;
			}
	      
			/// <summary>
			/// Entry point called by the runtime matcher; passes straight through to
			/// MatchAlternateElement.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
				Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				return MatchAlternateElement(exp, cframe, env, globals);
			}
	    }
	}
}
